// InterSource is the maker's renderer of the map and its animations (.af/.vdd sprite sheets), which is not
// in the repository. This is a plain stand-in: it keeps the paths and names it is given, reads a map's
// block data (a text file: "width height", then one line of 0/1 per row, 1 for a blocked cell), and draws nothing.
using System.Collections.Generic;
using UnityEngine;

namespace ZalvaNo.InterSource
{
    public class StaticData
    {
        public static string SavePath = string.Empty;
        public static string MAINURL = string.Empty;
        public static string ASSET_PATH = string.Empty;
        public static string LOAD_AF_PATH = string.Empty;
    }

    /// <summary>Whom the character attacks (the attack modes, Global.PLAYER_ATTACK_*): maxmin is peace (monsters only).</summary>
    public enum AttackModeType
    {
        all = 100,
        maxmin = 101,
        group = 102,
        guild = 103,
        good = 104,
        BattleHelper = 105,
    }

    public enum ObjectType
    {
        Player = 501,
        Monster = 502,
    }

    /// <summary>A sprite sheet's frame offsets.</summary>
    public class VDD
    {
        public string mName;
        public GameObject mAF;

        public GameObject getAF()
        {
            return mAF;
        }

        public int getPX(int frame)
        {
            return 0;
        }

        public int getPy(int frame)
        {
            return 0;
        }
    }

    /// <summary>An animation: the direction and action it shows, and its sheet.</summary>
    public class DisplayAnim
    {
        public string mName;
        public int Direction;
        public int Action;
        public VDD mVDD = new VDD();
        private tk2dSpriteCollectionData mCollection;

        public tk2dSpriteCollectionData GetGameObject()
        {
            return mCollection;
        }

        public void DestroyTheEnd()
        {
            mCollection = null;
        }
    }

    /// <summary>Keeps the sprite sheets that are asked for, by name.</summary>
    public class NetLoaderVDD
    {
        public Dictionary<string, VDD> mVDDs = new Dictionary<string, VDD>();
        private NetLoaderVDD mParent;

        public void TheInit(NetLoaderVDD parent)
        {
            mParent = parent;
        }

        public VDD LoadAF(string name, bool keep)
        {
            return LoadVDDLocal(name, keep);
        }

        public VDD LoadVDDLocal(string name, bool keep)
        {
            VDD vdd;
            if (mParent != null && mParent.mVDDs.TryGetValue(name, out vdd))
            {
                return vdd;
            }
            if (!mVDDs.TryGetValue(name, out vdd))
            {
                vdd = new VDD { mName = name };
                mVDDs[name] = vdd;
            }
            return vdd;
        }

        public void DestroyTheEnd()
        {
            mVDDs.Clear();
        }
    }

    /// <summary>Keeps the animations that are asked for, by name.</summary>
    public class NetLoaderAnimation
    {
        private Dictionary<string, DisplayAnim> mAnims = new Dictionary<string, DisplayAnim>();
        private NetLoaderVDD mVDDLoader;

        public void TheInit(NetLoaderVDD vddLoader, NetLoaderAnimation shared, NetLoaderMaster master)
        {
            mVDDLoader = vddLoader;
        }

        public DisplayAnim LoadAnim(string name, bool keep, bool local)
        {
            DisplayAnim anim;
            if (!mAnims.TryGetValue(name, out anim))
            {
                anim = new DisplayAnim { mName = name };
                if (mVDDLoader != null)
                {
                    anim.mVDD = mVDDLoader.LoadVDDLocal(name, keep);
                }
                mAnims[name] = anim;
            }
            return anim;
        }

        public void DestroyedAnim(string name)
        {
            mAnims.Remove(name);
        }

        public void DestroyTheEnd()
        {
            mAnims.Clear();
        }
    }

    /// <summary>The loaders of a game session; once the map connections are loaded the login goes on
    /// (LoginMessage.LOGIN_BEGIN, which enters the game).</summary>
    public class NetLoaderMaster
    {
        public NetLoaderVDD mVDDLoader;
        public NetLoaderAnimation mAnimLoader;
        public VDD mMapconnVDD;

        public void TheInit()
        {
            mVDDLoader = new NetLoaderVDD();
            mAnimLoader = new NetLoaderAnimation();
            mAnimLoader.TheInit(mVDDLoader, null, this);
            mMapconnVDD = mVDDLoader.LoadVDDLocal("e/mapconn/0", true);
            MsgDispatch.SendMsg(global::LoginMessage.LOGIN_BEGIN, null);
        }
    }

    /// <summary>A map's cells: which are blocked and which are covered.</summary>
    public class DisplayMapData
    {
        public int mLogicWidth;
        public int mLogicHeight;
        public int mRealWidth;
        public int mRealHeight;
        public int mMapMax;
        public int mDefaultBlock;
        public bool[,] mBlockData;
        public int[,] mCoverData;

        /// <summary>Reads the text form: "width height", then a line of 0/1 per row.</summary>
        public static DisplayMapData Parse(string text)
        {
            string[] lines = text.Replace("\r", string.Empty).Split('\n');
            string[] size = lines[0].Split(' ');
            DisplayMapData data = new DisplayMapData();
            data.mLogicWidth = int.Parse(size[0]);
            data.mLogicHeight = int.Parse(size[1]);
            data.mRealWidth = data.mLogicWidth * 48;
            data.mRealHeight = data.mLogicHeight * 32;
            data.mMapMax = Mathf.Max(data.mRealWidth, data.mRealHeight);
            data.mBlockData = new bool[data.mLogicWidth, data.mLogicHeight];
            data.mCoverData = new int[data.mLogicWidth, data.mLogicHeight];
            for (int y = 0; y < data.mLogicHeight && y + 1 < lines.Length; y++)
            {
                string row = lines[y + 1];
                for (int x = 0; x < data.mLogicWidth && x < row.Length; x++)
                {
                    data.mBlockData[x, y] = row[x] == '1';
                }
            }
            return data;
        }
    }

    /// <summary>Loads a map's data and tells the game (Notifi.Map_RequestMapData_OK) when it is in.</summary>
    public class NetLoaderMapData
    {
        public void Load(string path)
        {
            LoadInfo info = new LoadInfo(path + ".txt", WWWEnum.SHOW_POST_INFO, 1);
            info.Callback = OnLoaded;
            Loader.Instance.Load(info);
        }

        public void DestroyTheEnd()
        {
        }

        void OnLoaded(object retval, object param)
        {
            string text = retval as string;
            if (string.IsNullOrEmpty(text))
            {
                Debug.LogError("map data not found");
                return;
            }
            MsgDispatch.SendMsg(Notifi.Map_RequestMapData_OK, DisplayMapData.Parse(text));
        }
    }
}
