/*
 * Animates a four-frame map connection marker in fixed steps of 120 ms, taking its frames and
 * per-frame offsets from the shared DisplayMap.mMapconnVDD source. SetMapConnData supplies the
 * label and grid coordinates, and a positive X coordinate turns the animation on. On the first
 * step, if the sprite uses another collection, it is moved to the source's collection and the
 * object is placed from the grid coordinates.
 */
using UnityEngine;

public class DisplayObjectConn : DisplayPixesObject {
    public int mCurID;
    public int mMapconnX;
    public int mMapconnY;
    public Vector2 pt = new Vector2(0, 0);
    public string mDesName = string.Empty;
    int mUpdateTime;
    public tk2dSprite mMapConn;
    public UILabel mMapconnName;
    tk2dSpriteCollectionData atlasData;
    Transform mMyTransform;
    void Start()
    {
        mMyTransform = transform;
    }

    public void SetMapConnData(string name, int x, int y)
    {
        mMapconnName.text = name;
        mMapconnX = x;
        mMapconnY = y;
    }
    /// <summary>
    /// Only names containing the fixed substring are changed: a grid x below 12 with a y above 12
    /// picks the first label, and any other cell picks the second.
    /// </summary>
    public void ScMapCon(string name, int x, int y, UILabel label)
    {
        if (name.Contains("皇城宫殿"))
        {
            if (x < 12 && y > 12)
            {
                label.text = ("皇城宫殿正门");
            }
            else
            {
                label.text = ("皇城宫殿侧门");
            }
        }
    }

    void FixedUpdate()
    {
        if (mMapconnX <= 0)
            return;

        mUpdateTime += (int)(Time.deltaTime * 1000);
        if (mUpdateTime < 120)
            return;
        // Subtracting instead of zeroing carries the remainder over, so 130 ms accumulated leaves
        // 10 ms toward the next step.
        mUpdateTime -= 120;
        if (DisplayMap.mMapconnVDD == null || DisplayMap.mMapconnVDD.getAF() == null)
            return;

        InterSource.VDD mapconnvdd = DisplayMap.mMapconnVDD;
        mCurID++;
        if (mCurID >= 4)
        {
            mCurID = 0;
        }
        if (mMapConn != null)
        {
            bool mInit = false;
            if (atlasData == null)
            {
                atlasData = mapconnvdd.getAF().GetComponent<tk2dSpriteCollectionData>();
                if (mMapConn.Collection != atlasData)
                {
                    mInit = true;
                    mMapConn.SetSprite(atlasData, IntToStringArray[mCurID]);
					mMapConn.transform.localScale = new UnityEngine.Vector3(100, 100, 1);
                    // One grid cell is 48 by 32 units: x=3 and y=2 give pt (144, 64) and an object
                    // position of (167, 76, -0.5).
                    pt.x = mMapconnX * 48;
                    pt.y = mMapconnY * 32;
					mMyTransform.localPosition = new UnityEngine.Vector3(pt.x + 23, -pt.y + 140, -0.5f);
					mMyTransform.localScale = UnityEngine.Vector3.one;
                }
            }
            if (!mInit)
            {
                mMapConn.SetSprite(IntToStringArray[mCurID]);
            }
            int px = mapconnvdd.getPX(mCurID);
            int py = mapconnvdd.getPy(mCurID);
            int xx = 24 - (24 - px);
            int yy = (16 - (16 - py));
            mMapConn.transform.localPosition = new UnityEngine.Vector3(xx - 20, -yy, 0);
        }
    }
    static string[] IntToStringArray = new string[] { "0", "1", "2", "3" };
}
