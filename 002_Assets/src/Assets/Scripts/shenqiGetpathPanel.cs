/*
 * Lists the ways to obtain an item of one of four kinds and runs the chosen way. The first Init
 * maps the kind to a type key, reads a JSON table, groups its entries by Type, and clones one row
 * per entry of that key; later calls only scroll back to the top. Rows call Btn_GoClick, which
 * opens a window, sends a travel message or flies to a position, depending on the entry's
 * OpenOption. While enabled, the panel closes all windows when message 16406 arrives with window
 * 10005, talk 5 and body "1".
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using ZalvaNo;
public class shenqiGetpathPanel : MonoBehaviour {
    public GameObject ItemTemp;
    public Transform ItemTempPartent;
    public float ItemWigth;
    private string CurKey;
    public UIScrollView scrollview;
    /// <summary>
    /// Cleared on the first Init even when the kind is unknown and nothing is built, so every later
    /// call goes straight to the scroll reset.
    /// </summary>
    private bool ISFrist = true;
    /// <summary>
    /// Entries from the JSON table, grouped by their Type field.
    /// </summary>
    private Dictionary<string, List<StrengthenSystemData>> Datas = new Dictionary<string, List<StrengthenSystemData>>();
    void OnEnable()
    {
        MsgDispatch.AddListener(16406, MsgRecive);
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, MsgRecive);
    }
    void MsgRecive(object param)
    {
        Dictionary<object, object> ret = (Dictionary<object, object>)param;
        int windowid = (int)ret["windowid"];
        int talkid = (int)ret["talkid"];
        // The body is a Stream, read as text only for the matching window and talk ids.
        Stream s = (Stream)ret["msg"];
        if (windowid == 10005)
        {
            if ((talkid == 5))
            {
                StreamReader sr = new StreamReader(s);
                string str = sr.ReadToEnd();
                if (str=="1")
                {
                    UIManager.GetInstance().CloseAllAfwindow();
                }
            }
        }
    }
    public void Init(int curkind)
    {
        if (ISFrist)
        {
            ISFrist = false;
            switch (curkind)
            {
                case 1:
                    CurKey = "神符";
                    break;
                case 2:
                    CurKey = "神盾";
                    break;
                case 3:
                    CurKey = "神剑";
                    break;
                case 4:
                    CurKey = "神珠";
                    break;
                // Kinds other than 1-4 leave CurKey unset and build nothing.
                default:
                    return;
            }
            string jsonstr = AfMenuController.GetJsonString("shenqieffect/ShenqijiejingPath");
            JsonDataInit(jsonstr);
            ItemInit();
        }
        else if (scrollview.enabled)
        {
            scrollview.SetDragAmount(0, 0, false);
        }
    }

    private void JsonDataInit(string str)
    {
        JsonData jsondata = JsonMapper.ToObject(str);
        // Reads top-level keys "1" up to the entry count, in order.
        for (int i = 1; i < jsondata.Count + 1; i++)
        {
            StrengthenSystemData item = new StrengthenSystemData();
            item.MianTitle = jsondata[i.ToString()]["MainTitle"].ToString();
            item.PathName = jsondata[i.ToString()]["Pathname"].ToString();
            item.SubTitle = jsondata[i.ToString()]["SubTitle"].ToString();
            item.Type = jsondata[i.ToString()]["Type"].ToString();
            item.OpenOption = jsondata[i.ToString()]["OpenOption"].ToString();
            item.JsonName = jsondata[i.ToString()]["jsonname"].ToString();
            // Indexing a Type that is not yet present throws KeyNotFoundException, and the catch
            // starts a new list for it.
            try
            {
                Datas[item.Type].Add(item);
            }
            catch
            {
                List<StrengthenSystemData> tempList = new List<StrengthenSystemData>();
                tempList.Add(item);
                Datas.Add(item.Type, tempList);
            }
        }
    }

    private void ItemInit()
    {
        // CurKey must be a Type present in the table, or the lookup throws.
        for (int i = 0; i < Datas[CurKey].Count; i++)
        {
            GameObject go = (GameObject)GameObject.Instantiate(ItemTemp);
            go.name = i.ToString();
            go.transform.SetParent(ItemTempPartent);
            go.transform.localScale = Vector3.one;
            // Rows stack downward, so row 2 sits at y = -2 * ItemWigth.
            go.transform.localPosition = new Vector3(0, -i * ItemWigth, 0);
            go.GetComponent<ShenqiSystem_JiejingGetpathItem>().init(Datas[CurKey][i], this);
        }
        // Dragging is enabled only for more than five rows: six rows scroll, five do not.
        scrollview.enabled = Datas[CurKey].Count > 5;
    }
    /// <summary>
    /// 获得途径点击
    /// </summary>
    /// <param name="datatemp"></param>
    public void Btn_GoClick(StrengthenSystemData datatemp)
    {
        Global.OpenCloseSound();
        switch (datatemp.OpenOption)
        {
            // OpenOption "1" opens the afmenu window. The first literal title calls
            // VcoinShopList(0, 0) and returns. "BOSS" passes SubTitle parsed as an int. Other
            // titles pass SubTitle twice, plus JsonName when it is not empty.
            case "1":
                
                if (datatemp.MianTitle == "商城")
                {
                    Global.mInterClient.VcoinShopList(0, 0);
                    return;
                }
                if (datatemp.MianTitle == "BOSS")
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.MianTitle, null, int.Parse(datatemp.SubTitle)));
                }
                else
                {
                    if (datatemp.JsonName == string.Empty)
                    {
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.MianTitle, datatemp.SubTitle, datatemp.SubTitle));
                    }
                    else
                    {
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.MianTitle, datatemp.SubTitle, datatemp.SubTitle,datatemp.JsonName));
                    }
                }
                break;

            case "2":
                // "2" sends a Lua fly-to message with SubTitle as the destination name.
                Common.Msg_C_S_Fly_To t = new Common.Msg_C_S_Fly_To();
                t.strFlyName = datatemp.SubTitle;
                Global.SendLuaMsg<Common.Msg_C_S_Fly_To>("Common", 104, t);
                break;
            case "3":
                // "3" opens the window named by MianTitle, with SubTitle as its argument.
                UIManager.GetInstance().Open(datatemp.MianTitle, datatemp.SubTitle);
                break;
            case "4":
                // "4" reads SubTitle as "name,x,y", flies there and closes all windows;
                // "town,10,20" calls Fly("town", 10, 20, 1, "", 0). Other OpenOption values do
                // nothing.
                string[] tempstr = datatemp.SubTitle.Split(new char[] { ',' });
                Global.mInterClient.Fly(tempstr[0], int.Parse(tempstr[1]), int.Parse(tempstr[2]), 1, string.Empty, 0);
                UIManager.GetInstance().CloseAllAfwindow();
                break;
        }
    }
    

}
