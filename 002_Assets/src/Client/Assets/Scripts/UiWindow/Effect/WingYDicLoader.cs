/*
 * Builds a map from wing id to y value using a JSON array of objects with "id" and "y" fields. The
 * JSON comes either from a bundled resource or from an HTTP download in a coroutine. Both paths
 * use the same parser and then call the stored completion callback. Parse errors are logged
 * together with the text, not thrown, and entries added before the error stay in the map.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

//翅膀y值配置
public class WingYDicLoader  
{
    private string JsonFileName = "wingydic.json";
    public delegate void LoadJsonDone();
    /// <summary>
    /// Set only by BeginLoadNetJson, so LoadLocal calls whatever callback the last network load
    /// stored, or none.
    /// </summary>
    private LoadJsonDone loadJsonDone;
    public Dictionary<int, int> wingYDic = new Dictionary<int, int>();

    public void LoadLocal()
    {
        UnityEngine.TextAsset jsonText = UnityEngine.Resources.Load("wing/wingydic") as UnityEngine.TextAsset;
        MakeWingY(jsonText.ToString(), null);	
        if (loadJsonDone != null)
        {
            loadJsonDone();
        }
    }

    /// <summary>
    /// 开始加载Json 
    /// </summary>
    /// <param name="mono">The mono.启动协程的MonoBehaviour类型的脚本对象</param>
    /// <param name="loadDone">Load done.加载完成时回调函数</param>
    public void BeginLoadNetJson(MonoBehaviour mono, LoadJsonDone loadDone)
    {
        loadJsonDone = loadDone;
        mono.StartCoroutine(this.GetNetJson());
    }

    void MakeWingY(object retVal, object param)
    {
        if (retVal == null)
        {
            return;
        }
        try
        {
            // A valid JSON value that is not an array is ignored without any log.
            JsonData data = JsonMapper.ToObject((string)retVal);
            if (data != null && data.IsArray)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    this.AppendDicY(data[i]);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + (string)retVal);
        }
    }

    private void AppendDicY(JsonData wingData)
    {


        int wingId = int.Parse(wingData["id"].ToString());
        int y = int.Parse(wingData["y"].ToString());
        // Dictionary.Add throws on a repeated id, including when a second load runs on the same
        // instance. MakeWingY catches that, so the remaining entries are not added.
        wingYDic.Add(wingId, y);
    }

    void SetWingYJson(string text)
    {
        MakeWingY(text, null);
        if (loadJsonDone != null)
        {
            loadJsonDone();
        }
    }



    private IEnumerator GetNetJson()
    {
        string url = "http://" + Global.GetBestIP() + "/asset/wzzb/data/json/wing/" + JsonFileName;
        WWW www = new WWW(url);
        // On a download error, or an empty body, the problem is only logged and the completion
        // callback is not called.
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error + "\nURL = " + url);
        }
        else
        {
            string utf8str = Encoding.UTF8.GetString(www.bytes);
            if (!string.IsNullOrEmpty(utf8str))
            {
                SetWingYJson(utf8str);
            }
            else
            {
                Debug.Log("NetJsonIsNullOrEmpty");
            }
        }
    }


}
