/*
 * Sets up the reconnect screen's backdrop: Start loads the login background and stretches a black
 * cover from the root anchor, and LoadPicDown can swap in a texture built from received bytes.
 */
using UnityEngine;
using ZalvaNo;

public class ConnectAgainTips : MonoBehaviour
{
    public UITexture mLoadBg;
    public GameObject BlackBG;

	void Start()
    {
        
        //Load the login background
        mLoadBg.mainTexture = Global.TextAssetToTexture("Login/login_bj");
        // The scale is twice the anchor's local x and y, so the cover runs from minus to plus the
        // anchor offset on each axis.
        BlackBG.transform.localScale = new Vector3(Global.mRTAnchor.transform.localPosition.x+Global.mRTAnchor.transform.localPosition.x, Global.mRTAnchor.transform.localPosition.y+Global.mRTAnchor.transform.localPosition.y,1);
	}

    

    void LoadPicDown(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        // A null payload leaves the current background unchanged.
        if (bytes != null)
        {            
            Texture2D t = Global.byte2texture(bytes);            
            mLoadBg.mainTexture = t;
            if (mLoadBg.mainTexture == null)
            {
                Global.AFDebug("File Not Found\nAssets/Resources/" + bytes);
            }
        }    
    }
}
