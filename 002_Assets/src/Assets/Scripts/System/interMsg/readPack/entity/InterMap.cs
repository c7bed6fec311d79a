using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// The map the character is on: its options, ghosts, connections, safe areas and minimap marks.
    /// </summary>
    public class InterMap
    {
        public List<object> mConn = new List<object>();
        public Dictionary<string, InterGhost> mGhosts = new Dictionary<string, InterGhost>();
        public string mLastMap_ID;
        public string mMap_ID;
        public string mMapFile;
        public int mMaskType;
        public Dictionary<object, InterGhost> mMiniGhosts = new Dictionary<object, InterGhost>();
        public int mMiniMapID;
        public List<InterMapMiniMonster> mMiniMonster = new List<InterMapMiniMonster>();
        public List<InterMapMiniNpc> mMiniNpc = new List<InterMapMiniNpc>();
        public string mName;
        public List<int> mNoitems = new List<int>();
        public int mNotmount;
        public int mOptionAutoAlive;
        public int mOptionPKAllow;
        public int mOptionPKProhibit;
        public Dictionary<string, InterGhost> mRemoveGhosts = new Dictionary<string, InterGhost>();
        public bool mRunMonster;
        public bool mRunPlayer;
        public List<InterMapSafeArea> mSafeArea = new List<InterMapSafeArea>();
        public int mWeather;

        /// <summary>Whether a cell lies in one of the map's safe areas (a square of mSize around its centre).</summary>
        public bool IsInSafeArea(int x, int y)
        {
            lock (mSafeArea)
            {
                foreach (InterMapSafeArea area in mSafeArea)
                {
                    if (System.Math.Abs(x - area.mX) <= area.mSize && System.Math.Abs(y - area.mY) <= area.mSize)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
