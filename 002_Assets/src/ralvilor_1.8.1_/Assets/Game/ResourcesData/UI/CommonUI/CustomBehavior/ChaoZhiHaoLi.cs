/*
 * Shows a two-item panel with an animated icon, a quality-coloured name and a combat value on each
 * side. Awake subscribes to message 13314 and sends an "czhl" icon-talk request. The reply for
 * window 36, talk 0 reaches Init, which parses the item list. Init broadcasts each item and starts
 * a GetItemTexture coroutine for each entry that has a type id. Items 0 and 1 then fill the left
 * and right side and start their frame loops. LQ sends back the command string that Init stored.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ZalvaNo;

public class ChaoZhiHaoLi : MonoBehaviour
{
    public Transform Item;

    public UIGrid mGrid;

    public ButtonEffect mEffect;

    public UILabel LeftName;

    public UILabel RightName;

    public UILabel LeftZDL;

    public UILabel RightZDL;

    public UITexture LeftSQ;

    public UITexture RightSJ;

    private float MoveTime = 0.7f;

    private float MoveDistance = 10f;

    /// <summary>
    /// Current frame of the left icon loop; ShowAnim1 moves it through 1, 2, 3, 0 and then repeats.
    /// </summary>
    private int Anim1State;

    private int Anim2State;

    /// <summary>
    /// First '#' section of the reply, which LQ sends back; it stays null until a reply has been
    /// parsed.
    /// </summary>
    private string BTMsg;

    private string LeftICONID;

    private string RightICONID = string.Empty;

    /// <summary>
    /// Frame textures keyed "&lt;innerId&gt;_&lt;frame&gt;". AddAnimTexture refills the table, and
    /// ShowAnim1 and ShowAnim2 read from it.
    /// </summary>
    private Dictionary<string, Texture> AnimTexture = new Dictionary<string, Texture>();

    private void Awake()
	{
		MsgDispatch.AddListener(13314, OnNpcTalkWindow);
		// The request is sent right after subscribing, so the reply to it can reach
		// OnNpcTalkWindow.
		Global.mInterClient.IconTalk("czhl", string.Empty, "100");
	}

    private void OnNpcTalkWindow(object param)
	{
        Dictionary<object, object> d = param as Dictionary<object, object>;
		int windowid = (int)d["windowid"];
        int talkid = (int)d["talkid"];
        string talkdata = (string)d["msg"];
		// Other windows and talk ids on the shared message are ignored.
		if (windowid == 36 && talkid == 0)
		{
			Init(talkdata);
		}
	}

	private void ShowAnim1()
	{
		// The counter is incremented before it is used, so the first frame shown is _1, not _0. At
		// one call every 0.1s, all four frames take 0.4s.
		Anim1State++;
		if (Anim1State > 3)
		{
			Anim1State = 0;
		}
		// If the inner ID has no preloaded frames, the current texture stays unchanged.
		if (AnimTexture.ContainsKey(LeftICONID + "_" + Anim1State))
		{
			Texture tempTexture = AnimTexture[LeftICONID + "_" + Anim1State];
			LeftSQ.mainTexture = tempTexture;
			LeftSQ.MakePixelPerfect();
		}
	}

	private void ShowAnim2()
	{
		Anim2State++;
		if (Anim2State > 3)
		{
			Anim2State = 0;
		}
		if (AnimTexture.ContainsKey(RightICONID + "_" + Anim2State))
		{
			Texture tempTexture = AnimTexture[RightICONID + "_" + Anim2State];
			RightSJ.mainTexture = tempTexture;
			RightSJ.MakePixelPerfect();
		}
	}

	private void AddAnimTexture()
	{
		// The table is cleared first, because Dictionary.Add throws on a duplicate key and Init
		// can run again for a later reply.
		AnimTexture.Clear();
		AnimTexture.Add("20020_0", Global.TextAssetToTexture("SQSJ/20020_0"));
		AnimTexture.Add("20020_1", Global.TextAssetToTexture("SQSJ/20020_1"));
		AnimTexture.Add("20020_2", Global.TextAssetToTexture("SQSJ/20020_2"));
		AnimTexture.Add("20020_3", Global.TextAssetToTexture("SQSJ/20020_3"));
		AnimTexture.Add("20021_0", Global.TextAssetToTexture("SQSJ/20021_0"));
		AnimTexture.Add("20021_1", Global.TextAssetToTexture("SQSJ/20021_1"));
		AnimTexture.Add("20021_2", Global.TextAssetToTexture("SQSJ/20021_2"));
		AnimTexture.Add("20021_3", Global.TextAssetToTexture("SQSJ/20021_3"));
		AnimTexture.Add("20022_0", Global.TextAssetToTexture("SQSJ/20022_0"));
		AnimTexture.Add("20022_1", Global.TextAssetToTexture("SQSJ/20022_1"));
		AnimTexture.Add("20022_2", Global.TextAssetToTexture("SQSJ/20022_2"));
		AnimTexture.Add("20022_3", Global.TextAssetToTexture("SQSJ/20022_3"));
		AnimTexture.Add("30010_0", Global.TextAssetToTexture("SQSJ/30010_0"));
		AnimTexture.Add("30010_1", Global.TextAssetToTexture("SQSJ/30010_1"));
		AnimTexture.Add("30010_2", Global.TextAssetToTexture("SQSJ/30010_2"));
		AnimTexture.Add("30010_3", Global.TextAssetToTexture("SQSJ/30010_3"));
		AnimTexture.Add("35010_0", Global.TextAssetToTexture("SQSJ/35010_0"));
		AnimTexture.Add("35010_1", Global.TextAssetToTexture("SQSJ/35010_1"));
		AnimTexture.Add("35010_2", Global.TextAssetToTexture("SQSJ/35010_2"));
		AnimTexture.Add("35010_3", Global.TextAssetToTexture("SQSJ/35010_3"));
	}

    /// <summary>
    /// Download callback: stores the texture under the key passed as param. That key must not
    /// already be in the table, because Add is used.
    /// </summary>
    private void LoadPicDown(object retValue, object param)
	{
		byte[] data = retValue as byte[];
		if (data != null)
		{
            string name = System.Convert.ToString(param);
			Texture2D tex = Global.byte2texture(data);
			AnimTexture.Add(name, tex);
		}
    }
    /// <summary>
    /// Parses a reply such as "cmd#1001x2_1002x5?tail". Only the text before the first '?' is kept.
    /// "cmd" becomes BTMsg, and each '_' entry becomes one item with a type id and a count.
    /// </summary>
    private void Init(object obj)
    {
        string tempStr = (string)obj;
        tempStr = tempStr.Split(new char[] { '?'})[0];
        AddAnimTexture();
        // A reply with no '#' still rebuilds the frame table, but it leaves BTMsg and the grid
        // unchanged.
        if (tempStr.Contains("#"))
        {
            string[] tempInfo = tempStr.Split(new char[] { '#'});
            if (tempInfo.Length > 0)
            {
                BTMsg = tempInfo[0];
                if (tempInfo.Length > 1)
                {
                    string[] IdInfo = tempInfo[1].Split(new char[] { '_'});
                    for (int i = 0; i < IdInfo.Length; i++)
                    {
                        if(!string.IsNullOrEmpty(IdInfo[i]))
                        {
                            ItemParam m = new ItemParam();
                            m.mParent = Item;
                            // An entry without an 'x' is still sent as an item, but mTypeID and
                            // mZipNum are not parsed for it and no side panel is filled.
                            if (IdInfo[i].Contains("x") && IdInfo[i].Split(new char[] { 'x'}).Length > 1)
                            {
                                int.TryParse(IdInfo[i].Split(new char[] { 'x'})[0], out m.mTypeID);
                                int.TryParse(IdInfo[i].Split(new char[] { 'x'})[1], out m.mZipNum);
                                // Unity cannot start a coroutine on an inactive object, so the
                                // side panels are filled only while the panel is shown.
                                if (this.gameObject.activeInHierarchy)
                                {
                                    // The entry's position i picks the side: 0 is left, 1 is
                                    // right, and later positions only add grid items.
                                    StartCoroutine(GetItemTexture(m.mTypeID, i));
                                }
                            }
                            MsgDispatch.SendMsg(32798, m, true);
                        }
                    }
                    // The grid is repositioned 0.1s later, after the items added through message
                    // 32798 are in place.
                    Invoke("Reposition", 0.1f);
                }
            }
        }
    }
	private void Reposition()
	{
		mGrid.Reposition();
	}

	/// <summary>
	/// Polls the shared item-description cache. If the type id is missing, it requests the
	/// description and runs again after 0.5s, and it keeps doing so until the entry arrives.
	/// </summary>
	private IEnumerator GetItemTexture(int TypeID, int index, float waitCount = 0f)
	{
        yield return new WaitForSeconds(waitCount);
        // mItemDesp2 is locked while it is read, so the check and the reads below use the same
        // state.
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
            {
                Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                StartCoroutine(GetItemTexture(TypeID, index, 0.5f));
                yield break;
            }
            switch (index)
            {
                case 0:
                    LeftICONID = Global.mInterClient.mItemDesp2[TypeID].mInnerID.ToString();
                    // The frame loop starts at once and then repeats every 0.1s.
                    InvokeRepeating("ShowAnim1", 0f, 0.1f);
                    // Quality 1 to 5 gives a fixed colour; any other value gives white.
                    switch (Global.mInterClient.mItemDesp2[TypeID].mQuality)
                    {
                        case 1:
                            LeftName.color = new Color(0f, 0.69411767f, 1f);
                            break;
                        case 2:
                            LeftName.color = new Color(0.94509804f, 0f, 1f);
                            break;
                        case 3:
                            LeftName.color = new Color(1f, 0.98039216f, 0f);
                            break;
                        case 4:
                            LeftName.color = new Color(1f, 0.5176471f, 0f);
                            break;
                        case 5:
                            LeftName.color = new Color(1f, 0f, 0f);
                            break;
                        default:
                            LeftName.color = Color.white;
                            break;
                    }
                    LeftName.text = Global.mInterClient.mItemDesp2[TypeID].mName;
                    LeftZDL.text = Global.mInterClient.mItemDesp2[TypeID].mComatEffectiveness + string.Empty;
                    break;
                case 1:
                    RightICONID = Global.mInterClient.mItemDesp2[TypeID].mInnerID.ToString();
                    InvokeRepeating("ShowAnim2", 0f, 0.1f);
                    switch (Global.mInterClient.mItemDesp2[TypeID].mQuality)
                    {
                        case 1:
                            RightName.color = new Color(0f, 0.69411767f, 1f);
                            break;
                        case 2:
                            RightName.color = new Color(0.94509804f, 0f, 1f);
                            break;
                        case 3:
                            RightName.color = new Color(1f, 0.98039216f, 0f);
                            break;
                        case 4:
                            RightName.color = new Color(1f, 0.5176471f, 0f);
                            break;
                        case 5:
                            RightName.color = new Color(1f, 0f, 0f);
                            break;
                        default:
                            RightName.color = Color.white;
                            break;
                    }
                    RightName.text = Global.mInterClient.mItemDesp2[TypeID].mName;
                    RightZDL.text = Global.mInterClient.mItemDesp2[TypeID].mComatEffectiveness + string.Empty;
                    break;
            }
        }
    }

	public void LQ()
	{
		// Does nothing until Init has stored a command string.
		if (!string.IsNullOrEmpty(BTMsg))
		{
			Global.mInterClient.IconTalk("czhl", string.Empty, BTMsg);
		}
	}

	private void OnDestroy()
	{
		// Removes the handler that Awake added, so the dispatcher does not call a destroyed
		// object.
		MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
	}

	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
