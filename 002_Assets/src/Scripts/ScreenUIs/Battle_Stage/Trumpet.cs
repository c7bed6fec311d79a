/*
 * Shows queued broadcast messages one at a time as a line that scrolls right to left inside a
 * clipped panel. AddMessage queues a message, and ReadAndShow starts it only when nothing is
 * showing. DisplayText waits a frame, builds the line in chatText, and AdjustWidgets starts
 * Moving. When Moving completes, its callback hides the banner, clears numeric-named children and
 * shows the next queued message. Init shows a message directly, bypassing the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;

public class Trumpet : MonoBehaviour
{
    private class Message
    {
        public string name;
        public string content;
        public int vip;

        public Message(string name, string content, int vip = 0)
        {
            this.name = name;
            this.content = content;
            this.vip = vip;
        }

        /// <summary>
        /// Example: name A, content hi and vip 1 give A[VIP1][cafc00]hi[-].
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(name);
            if (vip > 0)
            {
                sb.AppendFormat("[VIP{0}]", vip);
            }
            sb.AppendFormat("[cafc00]{0}[-]", content);
            return sb.ToString();
        }
    }

    public ChatMessage message;
    public UIPanel innerPanel;
    public ChatText chatText;
    public UISprite BG;
    public UILabel nameTrumpt;
    public UISprite anim;
    public UISprite horn;
    public UISprite vip;

    private int animCur = 0;
    private float animTime = 0.085f;
    private float time = 0f;

    private float aliveTimeLimit = 10f;
    private float aliveTime = 0f;

    private float moveSpeed = 0f;
    private int sleep = 6;

    private const int TotalWidth = 500;

    private bool isShowing = false;
    /// <summary>
    /// isShowing guards this queue so that only one message scrolls at a time; OnMoveCompleted
    /// clears it.
    /// </summary>
    private Queue<Message> messages = new Queue<Message>();
    public void AddMessage(string nameText,string text,bool isVIP)
    {
        messages.Enqueue(new Message(nameText,text,isVIP ? 1 : 0));
        ReadAndShow();
    }
    public void Init(string nameText,string text,bool isVIP)
    {
        base.gameObject.SetActive(true);
        isShowing = true;
        // Scroll speed in units per frame: 2.2 when more than three messages wait, otherwise 1.5.
        moveSpeed = messages.Count > 3 ? 2.2f : 1.5f;
        vip.gameObject.SetActive(isVIP);
        chatText.label.text = string.Empty;
        // Every vrl in the text is rewritten to url before display.
        StartCoroutine(DisplayText(nameText, text.Replace("vrl","url")));
        Reset();
    }
    void ReadAndShow()
    {
        int count = messages.Count;
        if (count > 0 && !isShowing)
        {
            isShowing = true;
            // Counted before the dequeue, so four waiting messages still select 2.2.
            moveSpeed = count > 3 ? 2.2f : 1.5f;
            // Activated before StartCoroutine, since Unity cannot start a coroutine on an inactive
            // object.
            base.gameObject.SetActive(true);
            Message msg = messages.Dequeue();
            vip.gameObject.SetActive(msg.vip > 0);
            chatText.label.text = string.Empty;
            StartCoroutine(DisplayText(msg.name, msg.content.Replace("vrl", "url")));
            Reset();
        }
    }

    void Reset()
    {
        animCur = 0;
        aliveTime = 0f;
        base.gameObject.SetActive(true);
        int tmp = 0;
        int childs = chatText.transform.childCount;
        Transform tran = chatText.transform;
        GameObject child = null;
        // Removes only children whose names parse as integers; other children of chatText stay.
        for (int i = childs - 1; i >= 0; --i)
        {
            child = tran.GetChild(i).gameObject;
            if (int.TryParse(child.name, out tmp))
            {
                Destroy(child);
            }
        }
    }

    void OnEnable()
    {
        AdjustScreen();
    }

    void Update()
    {

    }

    /// <summary>
    /// Eighteen frames, the six-frame cycle repeated three times; UpdateAnimation stops at the end
    /// until Reset sets animCur back to 0.
    /// </summary>
    private readonly string[] animNames = new string[]{
        "4","5","0","1","2","3",
        "4","5","0","1","2","3",
        "4","5","0","1","2","3"};

    Vector3 originPosition = new Vector3(250, 0, 0);
    void FixedUpdate()
    {
    }

    void AdjustWidgets()
    {
        chatText.transform.localPosition = originPosition;
        // DisplayText calls this as its last step, so stopping every coroutine here ends that
        // caller without skipping any of its work and also drops any earlier scroll.
        base.StopAllCoroutines();
        StartCoroutine(Moving(moveSpeed, OnMoveCompleted));
    }

    void OnMoveCompleted()
    {
        chatText.label.text = string.Empty;
        // Hidden before ReadAndShow, which reactivates the banner only if another message is
        // queued.
        base.gameObject.SetActive(false);
        {
            int i;
            int tmp;
            for (i = chatText.transform.childCount - 1; i >= 0; --i)
            {
                Transform child = chatText.transform.GetChild(i);
                if (int.TryParse(child.gameObject.name, out tmp))
                {
                    NGUITools.Destroy(child.gameObject);
                }
            }
        }
        isShowing = false;
        ReadAndShow();
    }

    void UpdateVipPosition()
    {
        if (vip.gameObject.activeSelf)
        {
            // Places the VIP badge 10 units inside the name label's right end, at 0.8 scale.
            vip.transform.localPosition = new Vector3(nameTrumpt.transform.localPosition.x + nameTrumpt.width - 10, 0, 0f);
            vip.transform.localScale = new Vector3(0.8f, 0.8f, 1);
        }
    }

    void UpdateAnimation()
    {
        if (animCur < animNames.Length)
        {
            // Steps one sprite each time more than 0.085 seconds of fixed time have built up.
            time += Time.fixedDeltaTime;
            if (time > animTime)
            {    
                anim.spriteName = animNames[animCur];
                time = 0f;
                animCur++;
            }   
        }
    }

    IEnumerator DisplayText(string nametext,string text)
    {
        // Waits one frame before activating and filling chatText.
        yield return 0;
        chatText.gameObject.SetActive(true);
        chatText.init(message, 20, TotalWidth, 1, Global.ChangeAreaNumber(nametext)+ "[cafc00]" + text, false, 4f, false, null, 0);
        chatText.label.pivot = UIWidget.Pivot.Left;
        chatText.label.spacingY = 0;
        AdjustWidgets();
    }

    void AdjustScreen()
    {
        this.transform.localScale = DisplayMap.UICameraSize * Vector3.one;
        // The scale is assigned fresh from UICameraSize each time rather than multiplied onto the
        // old scale, so repeated OnEnable calls do not compound.
        this.transform.localScale = this.transform.localScale * Global.uiFactor;
    }

    IEnumerator Moving(float speed, Action completed)
    {
        while (true)
        {
            Vector3 pos = chatText.transform.localPosition;
            // Stops once x is at or left of minus half the clip width minus the label width. With
            // clip width 500 and a 300-wide label that is -550, which is 800 units from the start
            // at 250, or about 534 frames at 1.5.
            if (pos.x > -(innerPanel.baseClipRegion.z / 2 + chatText.label.width))
            {
                chatText.transform.localPosition = new Vector3(pos.x - speed, pos.y, pos.z);
                yield return null;
            }
            else
            {
                break;
            }
        }
        if (completed != null)
        {
            completed();
        }
    }
}

/// <summary>
/// Chat text variant whose emoji decoding waits one frame, marks isDecoded and then runs
/// RealDecodeEmo.
/// </summary>
public class TrumpetChatText : ChatText
{
    protected override IEnumerator decodeEmo()
    {
        yield return 0;
        isDecoded = true;
        RealDecodeEmo();
    }
}
