/*
 * Tracks a version number per feature to tell whether the server has something newer than what the
 * player has seen. Start loads the bundled version file into ApkVerions, and RequestNetVersion
 * loads the server's copy into NewVerions. The static queries compare the server value with a
 * per-feature PlayerPrefs value that defaults to the bundled one. Both files are parsed by
 * loadVersionXml into name-to-number tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FunctionVersion : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; RequestNetVersion goes through it, so an instance must have woken first.
    /// </summary>
    public static FunctionVersion instance = null;
    private string apkVersionXmlPath = string.Empty;
    private string NewFunctionXmlURL = string.Empty;
    private static Dictionary<string, int> NewVerions = null;
    private static Dictionary<string, int> ApkVerions = null;

    void Awake()
    {
        instance = this;
    }

	void Start () 
    {
        apkVersionXmlPath = config.ASSERT_PATH + "xml/FunctionVersion.xml";
        Global.netload.LoadText(apkVersionXmlPath, new ZalvaNo.LoadCallback(LoadApkVersionXml), null, false);
	}

    private void LoadApkVersionXml(object retVal, object param)
    {
        ApkVerions = loadVersionXml(retVal as string);
    }

    public static void RequestNetVersion()
    {
        instance.GetNewVersion();
    }

    public void GetNewVersion()
    {
        NewFunctionXmlURL = "http://" + Global.GetBestIP() + "/asset/wzzb/data/xml/FunctionVersion.xml";
        Global.netload.LoadText(NewFunctionXmlURL, new ZalvaNo.LoadCallback(LoadNewVersionXml), null, false);
    }

    private void LoadNewVersionXml(object retVal, object param)
    {
        NewVerions = loadVersionXml(retVal as string);
    }

    /// <summary>
    /// Returns the stored PlayerPrefs value, falling back to the bundled number when nothing is
    /// stored.
    /// </summary>
    public static int getCachedVersion(string functionName)
    {
        return PlayerPrefs.GetInt(functionName, ApkVerions[functionName]);
    }

    /// <summary>
    /// Throws if the server table hasn't loaded yet or lacks the name.
    /// </summary>
    public static int getNewVersion(string functionName)
    {
        return NewVerions[functionName];
    }

    public static void UpdateVersion(string functionName)
    {
        PlayerPrefs.SetInt(functionName, NewVerions[functionName]);
    }

    /// <summary>
    /// Example: bundled 3, server 5, nothing stored gives 5 &gt; 3, so true. After UpdateVersion
    /// stores 5 it is false until the server number rises.
    /// </summary>
    public static bool HasNew(string functionName)
    {
        return (getNewVersion(functionName) > getCachedVersion(functionName));
    }

    /// <summary>
    /// The text is parsed as JSON shaped Root → Ver → array of objects with "name" and a string
    /// "version". An entry missing a key reuses the previous entry's value. A repeated name makes
    /// Add throw; the catch logs it and the entries read so far are returned.
    /// </summary>
    private Dictionary<string, int> loadVersionXml(string xml)
    {
        Dictionary<string, int> tempDict = new Dictionary<string, int>(50);
        string name = string.Empty;
        int value = 0;

        if (!string.IsNullOrEmpty(xml))
        {
            try
            {
                JsonData jd = JsonMapper.ToObject(xml);
                if (jd != null && LoginController.JsonDataContainsKey(jd, "Root"))
                {
                    JsonData jdRoot = jd["Root"];
                    if (jdRoot != null && LoginController.JsonDataContainsKey(jdRoot, "Ver"))
                    { 
                        JsonData tmpVer = jdRoot["Ver"];

                        if (tmpVer != null)
                        {          
                            for (int i = 0; i < tmpVer.Count; i++)
                            {
                                JsonData newTmp = tmpVer[i];
                                if (LoginController.JsonDataContainsKey(newTmp, "name"))
                                {
                                    name = (string)newTmp["name"];
                                }
                                if (LoginController.JsonDataContainsKey(newTmp, "version"))
                                {
                                    int.TryParse((string)newTmp["version"], out value);
                                }
                                tempDict.Add(name, value);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Global.AFDebug(ex.Message);
            }
        }
        
        return tempDict;
    }
}
