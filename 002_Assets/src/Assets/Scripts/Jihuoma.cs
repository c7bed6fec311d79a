/*
 * Sends the redeem code typed into uiInput to the gift endpoint when jihuoBtn is clicked. It shows
 * the server's message when the code is refused and asks the client to refresh gifts on success.
 */
using UnityEngine;
using System.Collections;

public class Jihuoma : MonoBehaviour
{
    public UIInput uiInput;
    public GameObject jihuoBtn;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(jihuoBtn).onClick = OnJihuoClick;
    }

    private void OnJihuoClick(GameObject obj)
    {
        Global.OpenCloseSound();
        // Empty input is rejected with an alert before any request is made.
        if (string.IsNullOrEmpty(uiInput.value))
        {
            Global.Alert("请输入激活码");
            return;
        }
        StartCoroutine(GET());
    }


    IEnumerator GET()
    {
        if (Global.mInterClient == null)
        {
            yield return null;
        }
        WWWForm form = new WWWForm();

        form.AddField("name", Global.mInterClient.mMainCharacter.mName);
        form.AddField("code", uiInput.value.Trim());
        form.AddField("serverid", DisplayMap.mServerId);
        string url = string.Empty;
        // Without a server path containing '/', the endpoint is built from Global.GetBestIP
        // instead.
        if (!string.IsNullOrEmpty(Global.server) && Global.server.Contains("/"))
        {
            url = Global.server.Substring(0, Global.server.LastIndexOf("/")) + "/gift";
        }
        else
        {
            url = "http://" + Global.GetBestIP() + "/gift";
        }
        WWW getData = new WWW(url, form);
        yield return getData;
        if (getData.error != null)
        {
            Global.Alert("礼包领取失败!");
        }
        else if (!string.IsNullOrEmpty(getData.text))
        {
            string jsonData = GetBetween(getData.text, "{", "}");
            if (!string.IsNullOrEmpty(jsonData))
            {
                try
                {
                    JsonData arg = JsonMapper.ToObject(jsonData);
                    int code = (int)arg["code"];
                    string msg = (string)arg["msg"];
                    if (code == 1)
                    {

                        Invoke("RefreshGift", 0.1f);
                    }
                    else
                    {
                        Global.Alert(msg);
                    }
                }
                catch (System.Exception _ex)
                {
                    Debug.LogError(_ex.Message);
                }
            }
        }
        if (getData != null)
        {
            if ((getData.assetBundle != null))
            {
                getData.assetBundle.Unload(false);
            }
            getData = null;
        }
        
		
    }
    /// <summary>
    /// Returns the text from the first start to the last end inclusive, or null when either is
    /// missing or the end comes first.
    /// </summary>
    string GetBetween(string src, string start, string end)
    {
        string res = null;
        int nStart = src.IndexOf(start);
        if (nStart > -1)
        {
            int nEnd = src.LastIndexOf(end);
            if (nEnd > -1)
            {
                int length = nEnd - nStart + 1;
                if (length > 0)
                {
                    res = src.Substring(nStart, length);
                }
            }
        }
        return res;
    }

    public void RefreshGift()
    {
        Global.mInterClient.FreshGift();
    }
}
