/*
 * Shows one chat message in an NGUI label and draws inline emoticon codes such as [%12%] as
 * sprites over the text. init sets up the label and calls RealDecodeEmo. RealDecodeEmo records
 * where each code sits, swaps each code for one full-width space and schedules fillEmo 0.1 seconds
 * later. fillEmo reads the laid-out character positions into the shared static buffers and clones
 * the emoOrigin template at each recorded spot. A sprite named 99 becomes a clickable voice bubble
 * whose play state follows both clicks and MDEF_VOICE_PLAY_STOP messages. The attach and collider
 * methods stack messages vertically and size their click areas.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using ZalvaNo;
using System;

public class ChatText : MonoBehaviour
{

    protected int VIPIconIndex = -1;
    /// <summary>
    /// Label text with NGUI markup stripped; emoticon indices and character positions are both
    /// counted in this string.
    /// </summary>
    protected string NonEmoString = string.Empty;
    /// <summary>
    /// Character index in NonEmoString for the vip icon; BuildVIP draws the icon only when this
    /// index is above zero.
    /// </summary>
    protected int vipindex = -1;
    /// <summary>
    /// Shared by every instance: fillEmo clears and refills them, so they only ever hold the layout
    /// of the last message filled. PrintExactCharacterPositions adds two vertices per character,
    /// and findXYWH relies on that pairing.
    /// </summary>
    protected static BetterList<Vector3> verts = new BetterList<Vector3>();
    protected static BetterList<int> indices = new BetterList<int>();

    /// <summary>
    /// Matches a code of one or two digits between [% and %], for example [%7%] or [%12%].
    /// </summary>
    public static Regex regex = new Regex(@"\[%\d{1,2}%]");
    public UIPanel panel;
    public UILabel label;
    public UISprite emoOrigin;


    protected ChatEventHandler handler;
    /// <summary>
    /// Pairs of (character index in NonEmoString after codes collapse, emoticon id), filled by
    /// SaveIndex and read in reverse by fillEmo.
    /// </summary>
    protected List<System.Collections.Generic.KeyValuePair<int, string>> emos;
    protected volatile bool isDecoded = false;
    List<GameObject> vipFaceSprite = new List<GameObject>();

    public ChatText.Type type;
    private int fontSize;

    private UISprite voiceSprite;
    private bool isVoice;
    private string voiceID;
    private bool isPlaying;
    private int voiceLength;
    private GameObject redPointObj;

    private ChatMessage chatMsg;


    void OnEnable()
    {
        // The listener is only registered while the component is enabled, so a disabled message
        // ignores voice state changes.
        MsgDispatch.AddListener((uint)MsgDef.MDEF_VOICE_PLAY_STOP, VoicePlayOrStop);
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)MsgDef.MDEF_VOICE_PLAY_STOP, VoicePlayOrStop);
    }

    void Start()
    {
        chatMsg = Global.uiMsgReceive._ChatMessage;
    }

    /// <summary>
    /// Nothing is configured unless label is set. The voice fields are stored before RealDecodeEmo
    /// because the delayed fillEmo reads them. emos is recreated on every call. emoOrigin is hidden
    /// afterwards, so only its active clones show.
    /// </summary>
    public void init(ChatEventHandler handler, int fontSize, int width, int type, string text, bool showVIP = false,float spacingY = 4f,bool isVoice = false, string voiceID = null, int voiceLength = 0)
    {
        this.handler = handler;
        this.fontSize = fontSize;
        if (label != null)
        {
            this.isVoice = isVoice;
            this.voiceID = voiceID;
            this.voiceLength = voiceLength;
            label.bitmapFont = Global.mFont14;
			label.fontSize = fontSize;
            label.width = width;
            label.keepCrispWhenShrunk = UILabel.Crispness.Never;
            label.text = text;
			label.floatSpacingY = spacingY;
			emoOrigin.atlas = handler.GetFaceAtlas();
            emos = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<int, string>>();
            RealDecodeEmo();

            emoOrigin.gameObject.SetActive(false);
        }
    }
    public void Clear()
    {
        // Cancels a pending fillEmo and destroys every cloned sprite, which lets the component
        // take a new message through init.
        CancelInvoke();
        for (int i = 0; i < vipFaceSprite.Count; i++)
        {
            if(vipFaceSprite[i] != null)
                GameObject.Destroy(vipFaceSprite[i]);
        }
        vipFaceSprite.Clear();
        vipindex = -1;
        VIPIconIndex = -1;
        NonEmoString = string.Empty;
    }

    public void UpdateCollider()
    {
        if (label != null)
        {
            BoxCollider bc = label.GetComponent<BoxCollider>();
            // The collider is 20 units taller than the label and its centre sits 5 above the
            // middle. For a height of 40 it spans -5 to 55.
            bc.center = new Vector3(label.width * 0.5f, (label.height) * 0.5f + 5f, 0f);
            bc.size = new Vector3(label.width, (label.height) + 20f, 0f);
        }
    }

    public void UpdateCollider2()
    {
        if (label != null)
        {
            label.autoResizeBoxCollider = true;
            label.ResizeCollider();
        }
    }

    public void AttachChatTextTop(ChatText target)
    {
        if (label != null && target != null)
        {
            // Puts this label above target at target's y plus RealHeight(8). That call also grows
            // target's label by 8 unless target has emoticons.
            Vector3 pos = target.transform.localPosition;
            Vector3 newPos = new Vector3(pos.x, pos.y + target.RealHeight(8), 0);
            label.transform.localPosition = newPos;
            BoxCollider bc = label.GetComponent<BoxCollider>();
            bc.center = new Vector3(label.width * 0.5f, (label.height) * 0.5f + 5f, 0f);
            bc.size = new Vector3(label.width, (label.height) + 20f, 0f);
        }
    }

    //remember to fix box collider height by describing when call this funciton
    public void LittleAttachTop(ChatText target,float boxColliderHeight)
    {
        // Works like AttachChatTextTop but adds no extra height. A boxColliderHeight below 1
        // disables the collider; otherwise the collider covers that height upward from the label's
        // origin.
        if (label != null && target != null)
        {
            Vector3 pos = target.transform.localPosition;
            Vector3 newPos = new Vector3(pos.x, pos.y + target.RealHeight(0), 0);
            label.transform.localPosition = newPos;
            BoxCollider bc = label.GetComponent<BoxCollider>();
            if (boxColliderHeight < 1f)
            {
                bc.enabled = false;
            }
            else
            {
                bc.enabled = true;
            }
            bc.center = new Vector3(label.width * 0.5f, boxColliderHeight*0.5f, 0f);
            bc.size = new Vector3(label.width, boxColliderHeight, 0f);
        }
    }
    public IEnumerator AppendAttachChatTextTop(ChatText target)
    {
        // Waits one frame before reading target's position and height, so this must run as a
        // coroutine.
        yield return 0;
        if (label != null && target != null)
        {
            Vector3 pos = target.transform.localPosition;
			Vector3 newPos = new Vector3(pos.x, pos.y + target.RealHeight(8), 0);
			label.transform.localPosition = newPos;
            BoxCollider bc = label.GetComponent<BoxCollider>();
			bc.center = new Vector3(label.width * 0.5f, (label.height) * 0.5f + 5f, 0f);
			bc.size = new Vector3(label.width, (label.height) + 20f, 0f);
        }
    }

    public void AttachPanel(UIPanel target)
    {
        // panel is replaced only when one was already assigned. The label goes to x 7, at panel y
        // plus clip centre y minus half the clip height, which is the bottom edge of the clip
        // region.
        if (panel != null && target != null)
        {
            panel = target;
            Vector4 clip = target.baseClipRegion;
            Vector2 pos = target.transform.localPosition;

            if (label != null)
            {
                label.transform.localPosition = new Vector3(7f, pos.y + clip.y - clip.w * 0.5f, 0f);
            }
        }
    }

    public void LittleAttachPanel(float x,float y,float boxcolHeight)
    {
        if (label != null)
        {
            label.transform.localPosition = new Vector3(x, y, 0f);
            
            BoxCollider bc = label.GetComponent<BoxCollider>();
            // The collider height comes from the caller, not from the label.
            bc.center = new Vector3(label.width * 0.5f, boxcolHeight * 0.5f, 0f);
            bc.size = new Vector3(label.width, boxcolHeight, 0);
        }
    }
    
    


    protected virtual IEnumerator decodeEmo()
    {
        // The base coroutine only yields once; subclasses can override it.
        yield return null;
    }

    protected void RealDecodeEmo()
    {
        if (label != null)
        {
            label.UpdateNGUIText();
			NonEmoString = NGUIText.StripSymbols(label.text);
            MatchCollection mc = regex.Matches(NonEmoString);
            int offsetIndex = 0;
            for (int i = 0; i < mc.Count; i++)
            {
                SaveIndex(mc[i].Index - offsetIndex, mc[i].Value);
                offsetIndex += mc[i].Length - 1;
            }
            // The codes are replaced in the label text itself, where markup is kept, by a
            // full-width space that reserves one character slot for the sprite.
            label.text = regex.Replace(label.text, "　");
            label.UpdateNGUIText();

            if (emos.Count > 0 || vipindex > 0)
            {
                // Sprites are placed after a 0.1 second delay; Clear cancels a pending call.
                Invoke("fillEmo",0.1f);
            }
        }
    }

    protected void SaveIndex(int index, string emoCode)
    {
        // Drops the two leading and two trailing code characters, so [%12%] stores id 12, which
        // later becomes the sprite name.
        string id = emoCode.Substring(2, emoCode.Length - 4);
        emos.Add(new System.Collections.Generic.KeyValuePair<int, string>(index, id));
    }

    protected void fillEmo()
    {
        if (label != null)
        {
            NonEmoString = NGUIText.StripSymbols(label.text);

            verts.Clear();
            indices.Clear();

            label.UpdateNGUIText();

            // Fills verts with two corners for each character of the stripped text, in the same
            // index space used by emos.
            NGUIText.PrintExactCharacterPositions(NonEmoString, verts, indices);

            BuildVIP();

            Vector4 xywh;
            xywh = new Vector4();
            string name;

            bool can;
            // Works from the last emoticon to the first. A failed position lookup returns at once,
            // so AfterFill is skipped and the remaining earlier emoticons stay unbuilt.
            for (int index = emos.Count - 1; index >= 0; index--)
            {
                can = findXYWH(emos[index].Key, out xywh);
                if (can)
                {
                    name = emos[index].Value;
                    buildEmoticon(xywh, name);
                }
                else
                    return;
            }
            AfterFill();
        }
    }

    void BuildVIP()
    {
        // Draws the vip sprite at vipindex when that index is above zero and its position can be
        // found.
        if (vipindex > 0)
        {
            Vector4 xywh;
            xywh = new Vector4();
            bool can = findXYWH(vipindex, out xywh);
            if (can)
            {
                buildEmoticon(xywh, "vip");
            }
        }
    }

    GameObject buildEmoticon(Vector4 xywh, string name)
    {
        // spriteName is set on the template before cloning, so the clone starts with that sprite.
        // On the template, child 1 is the red dot and child 0 is the duration label. Every clone
        // goes into vipFaceSprite so that Clear can destroy it. LittleChat and Chat then replace
        // the default position below; Trumpt keeps it.
        emoOrigin.spriteName = name;
        GameObject emoObject = NGUITools.AddChild(this.gameObject, emoOrigin.gameObject);
		emoObject.SetActive (true);

        // redPointObj ends up pointing at the dot of the most recently built clone.
        redPointObj = emoObject.transform.GetChild(1).gameObject;
        redPointObj.GetComponent<UISprite>().atlas = handler.GetPublic3Atlas();

        redPointObj.SetActive(false);
        vipFaceSprite.Add(emoObject);

        emoObject.transform.localPosition = new Vector3(xywh.x, label.height + xywh.y + xywh.z * 0.5f, 0f);
        emoObject.name = name;
        AdjustSize(emoObject, this.type);

        float offsetX = 0.0f;
        float offsetY = 0.0f;

        offsetX = label.width/2;
        offsetY = label.height;

        string temp = string.Empty;
        // Wrapping the label text yields its line count, which sets the vertical placement in
        // LittleChat.
        NGUIText.WrapText(label.text, out temp, false);
        string[] temps = temp.Split('\n');

        if (name == "vip")
        {
            emoObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);
            if (this.type == ChatText.Type.LittleChat)
            {
                emoObject.transform.localPosition = new Vector3(xywh.x + 194, temps.Length * 18);
                emoObject.transform.localPosition += new Vector3(offsetX * -1f - 6f, 0f);
            }
            else if (this.type == ChatText.Type.Chat)
            {
                emoObject.transform.localPosition = new Vector3(xywh.x, label.height + xywh.y + xywh.z * 0.5f);
                emoObject.transform.localPosition += new Vector3(offsetX * -1f, offsetY * -1f + 2);
            }

        }
        else if (name == "99" && isVoice)
        {     
            //语音长度
            float secondFloat = voiceLength / 60f;
            // Width grows by 200 per 60 seconds, is floored to a multiple of 20 and is kept
            // between 100 and 200. 45 seconds gives 150, floored to 140; 10 seconds gives 20,
            // raised to 100.
            float widthFloat = secondFloat * 200;
            widthFloat = (int)(widthFloat / 20f) * 20;
            if (widthFloat < 100)
            {
                widthFloat = 100;
            }
            else if (widthFloat > 200)
            {
                widthFloat = 200;
            }

            UISprite us = emoObject.GetComponent<UISprite>();
            voiceSprite = us;
            us.autoResizeBoxCollider = true;
            us.MakePixelPerfect();
            us.width = (int)widthFloat;
            us.height = 26;

            // The collider and button are added at runtime only to voice bubbles, and clicks reach
            // ClickVoice through UIEventListener.
            BoxCollider bc = emoObject.AddComponent<BoxCollider>();
            UIButton ub = emoObject.AddComponent<UIButton>();
            ub.disabledColor = Color.white;
            ub.hover = Color.white;
            bc.size = new Vector3(us.width ,us.height , 0f);

            //文字
            UILabel tx = emoObject.transform.GetChild(0).GetComponent<UILabel>();
            tx.bitmapFont = Global.mFont14;
            tx.gameObject.SetActive(true);
            tx.text = voiceLength + "''";

            UIEventListener.Get(emoObject).onClick = ClickVoice;
            if (this.type == ChatText.Type.LittleChat)
            {
                emoObject.transform.localPosition = new Vector3(xywh.x+1, temps.Length * 28 + xywh.y + xywh.z * 0.5f);
                bc.enabled = false;
                tx.gameObject.SetActive(false);
                us.width = 50;
            }
            else if (this.type == ChatText.Type.Chat)
            {
                emoObject.transform.localPosition = new Vector3(xywh.x+1, label.height + xywh.y + xywh.z * 0.5f);
                emoObject.transform.localPosition += new Vector3(offsetX * -1f, offsetY * -1);
                // VoiceDic maps a voice id to a heard flag. The red dot shows only for a known id
                // whose flag is false.
                if (ChatMessage.VoiceDic.ContainsKey(voiceID))
                {
                    redPointObj.SetActive(!ChatMessage.VoiceDic[voiceID]);
                }
            }

            bc.center = new Vector3(us.width / 2f, 0f, 0f);
        }
        else
        {
            if (this.type == ChatText.Type.LittleChat)
            {
                emoObject.transform.localPosition = new Vector3(xywh.x + 1f, temps.Length * 28 + xywh.y + xywh.z * 0.5f);
            }
            else if (this.type == ChatText.Type.Chat)
            {
                emoObject.transform.localPosition = new Vector3(xywh.x + 1f, label.height + xywh.y + xywh.z * 0.5f);
                emoObject.transform.localPosition += new Vector3(offsetX * -1f, offsetY * -1f);
            }
        }

        return emoObject;
    }

    void ClickVoice(GameObject button)
    {
        //显示
        if (!isPlaying)
        {
            isPlaying = true;
            Global.isVoicePlaying = true;

            if (redPointObj != null)
            {
                redPointObj.SetActive(false);  //小红点
            }

            // Stopping by name before starting keeps two animation loops from running on the same
            // bubble.
            StopCoroutine("VoicePlayingAnim");
            StartCoroutine("VoicePlayingAnim");

            handler.PlayVoice(voiceID);
        }
        //隐藏
        else
        {
            handler.StopVoice();

            isPlaying = false;
            StopCoroutine("VoicePlayingAnim");
            if (voiceSprite != null)
            {
                voiceSprite.spriteName = "99";
            }
        }
    }

    void VoicePlayOrStop(object param)
    {
        // param must be a string dictionary with id and state keys; messages for other voice ids
        // are ignored. play and stop mirror ClickVoice but do not call handler.
        Dictionary<string, string> state = (Dictionary<string, string>)param;
        //语音，不是本人
        if (state["id"] != voiceID)
        {
            return;
        }
        if (state["state"] == "stop")
        {
            isPlaying = false;
            StopCoroutine("VoicePlayingAnim");
            if (voiceSprite != null)
            {
                voiceSprite.spriteName = "99";
            }
        }
        else if (state["state"] == "play")
        {
            isPlaying = true;
            Global.isVoicePlaying = true;

            if (redPointObj != null)
            {
                redPointObj.SetActive(false);  //小红点
            }

            StopCoroutine("VoicePlayingAnim");
            StartCoroutine("VoicePlayingAnim");
        }
    }

    IEnumerator VoicePlayingAnim()
    {
        // Cycles voice_0 to voice_3 every 0.2 seconds until stopped. Because i is incremented
        // after use, it resets once it passes 3.
        if (voiceSprite != null)
        {
            int i = 0;
            while (true)
            {
                if (i > 3)
                {
                    i = 0;
                }
                voiceSprite.spriteName = "voice_" + i++;
                yield return new WaitForSeconds(0.2f);
            }
        }
    }

    bool findXYWH(int indices_index, out Vector4 xywh)
    {
        try
        {
            // Character n owns verts 2n and 2n+1. x and y come from the first; z and w are the
            // differences to the second, so z is the glyph width. Index 4 reads verts 8 and 9. An
            // out-of-range lookup is caught, logged and reported as false with a zero vector.
            int index = indices_index << 1;
            xywh.x = verts[index].x;
            xywh.y = verts[index].y;
            xywh.z = verts[index + 1].x - xywh.x;
            xywh.w = verts[index + 1].y - xywh.y;

            return true;
        }
        catch (Exception ex)
        {
            if (label != null)
            {
                Debug.Log("error msg text:" + label.text);
            }
            Debug.LogWarning("get character pos failed, when dealing with chat msg,error:" + ex.Message);
            xywh = Vector4.zero;
            return false;
        }
    }

    void OnClick()
    {
        if (transform != null)
        {
            // Looks for a link at the click point, then 20 units below and above. If both probes
            // hit different links, none is used; if only one probe hits, its link is used.
            Vector2 pos = transform.InverseTransformPoint(UICamera.lastWorldPosition);
            if (label != null)
            {
                string newUrlStr = null, newUrlStr2 = null, newUrlStr3 = null;
                newUrlStr3 = label.GetUrlAtPosition(pos);
                if (newUrlStr3 == null)
                {
                    newUrlStr = label.GetUrlAtPosition(pos + new Vector2(0f, -20f));
                    newUrlStr2 = label.GetUrlAtPosition(pos + new Vector2(0f, 20f));
                    if (newUrlStr != null && newUrlStr2 != null)
                    {
                        if (newUrlStr == newUrlStr2)
                            newUrlStr3 = newUrlStr;
                    }
                    else if (newUrlStr != null)
                        newUrlStr3 = newUrlStr;
                    else if (newUrlStr2 != null)
                        newUrlStr3 = newUrlStr2;
                }
                if (newUrlStr3 != null)
                {
                    // In LittleChat, any click opens the main chat window, whether or not a link
                    // was hit.
                    if (type == ChatText.Type.LittleChat)
                    {
                        if (UIManager.GetInstance() != null)//打开主ui用
						UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, null));
                    }
                    else if (handler != null)
                    {
                        
                        handler.HadleLink(newUrlStr3, this);
                        // After the link is passed to handler, a link of the form local_GPS also
                        // sends this object's label text as an MDEF_APPENDINPUTTOCHATTEXT message.
                        newUrlStr3 = newUrlStr3.Replace("event:", string.Empty);
                        string[] keys = newUrlStr3.Split('_');
                        if (keys.Length > 1 && keys[0].Equals("local") && keys[1].Equals("GPS"))
                        {
                            MsgDispatch.SendMsg((uint)MsgDef.MDEF_APPENDINPUTTOCHATTEXT, GetComponent<UILabel>().text);    
                        }
                    }
                }
                else
                {
                    if (type == ChatText.Type.LittleChat)
                    {
						if (UIManager.GetInstance() != null)//打开主ui用
						UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, null));
                    }
                }
            }
        }
    }

    public int RealHeight(int addHeight = 8)
    {
        // Adds addHeight to the label height on every call, so repeated calls keep growing it;
        // nothing is added when emoticons are present. Returns 0 without a label.
        if(emos.Count > 0)
        {
            addHeight = 0;
        }

        if (label != null)
        {
            label.height += addHeight;
            label.UpdateNGUIText();
            return label.height;
        }
        return 0;
    }

    /// <summary>
    /// The vip sprite is made pixel perfect and scaled 0.7 in Chat or 0.6 in LittleChat. Other
    /// emoticons become squares the size of fontSize. Trumpt sprites are left unchanged.
    /// </summary>
    private void AdjustSize(GameObject obj, ChatText.Type type)
    {
        if (obj != null)
        {
            if (type == ChatText.Type.LittleChat || type == ChatText.Type.Chat)
            {
                UISprite sprite = obj.GetComponent<UISprite>();
                if (sprite.gameObject.name == "vip")
                {
                    if (type == ChatText.Type.Chat)
                    {
                        sprite.MakePixelPerfect();
                        sprite.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    }
                    else if (type == ChatText.Type.LittleChat)
                    {
                        sprite.MakePixelPerfect();
                        sprite.transform.localScale = new Vector3(0.6f, 0.6f, 1f);
                    }
                }
                else
                {
                    if (type == ChatText.Type.Chat)
                    {
                        sprite.height = fontSize;
                        sprite.width = fontSize;
                    }

                    else if (type == ChatText.Type.LittleChat)
                    {
                        sprite.height = fontSize;
                        sprite.width = fontSize;
                    }
                }
            }
        
        }

    }

    /// <summary>
    /// Trumpt messages are restyled in AfterFill; LittleChat and Chat choose how sprites are placed
    /// and how clicks behave.
    /// </summary>
    public enum Type
    {
        Trumpt,
        LittleChat,
        Chat,
    }

    public void AfterFill()
    {
        // Runs only after every emoticon was placed. For Trumpt it wraps the text in the NGUI
        // colour tag [cafc00]…[-] and removes line spacing. It then makes every child sprite pixel
        // perfect, scales it to 0.45 and moves it to y 0.
        if (this.type == ChatText.Type.Trumpt && label != null)
        {
            label.text = "[cafc00]" + label.text + "[-]";
            label.spacingY = 0;

            UISprite[] sprites = this.GetComponentsInChildren<UISprite>();
            for (int i = 0; i < sprites.Length; i++)
            {
                sprites[i].MakePixelPerfect();
                sprites[i].transform.localScale = new Vector3(0.45f, 0.45f, 1f);
                Vector3 localPos = sprites[i].transform.localPosition;
                sprites[i].transform.localPosition = new Vector3(localPos.x, 0f, localPos.z);
            }
        }
    }

}
