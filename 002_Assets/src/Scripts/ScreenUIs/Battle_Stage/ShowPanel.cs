/*
 * Lays out a framed, clipped panel sized from the top-right UI anchor, shows an item icon with a
 * binding marker, and can run a looping quality glow over that icon. Start builds the frame once
 * from bgSprite's position. Update keeps Close and the icon pinned to the frame top and steps the
 * glow sprite. SetEffect looks up the item's quality by name in the shared item description table;
 * when the item is unknown it asks the client for it and polls through UpdateData. ClosePanel and
 * ClickPanel only raise flags, except in mShowXunzhang mode, where closing destroys the panel
 * directly.
 */
using UnityEngine;
using System.Collections;
using System;
using InterMsg;

public class ShowPanel : MonoBehaviour
{
    public UISprite bgSprite;
    public UISprite DSprite;
    public UISprite LDSprite;
    public UISprite LSprite;
    public UISprite LTSprite;
    public UISprite RDSprite;
    public UISprite RSprite;
    public UISprite RTSprite;
    public UISprite TSprite;
    public UISprite Close;
    public UISprite EffectSP;
    public UIPanel panel;
    public UITexture texture;
    public UITexture bdTexture;
    public UITexture cube;
    public UILabel label;
    public Texture Res_Binding;
    public Texture Res_UnBinding;
    private int width;
    private int height;
    private Vector3 MoveVec;
    public bool isClosePanel;
    public bool isClickPanel;
    /// <summary>
    /// Retry counter shared by SetEffect and UpdateData and never reset here, so at most ten
    /// description requests are made over the panel's life.
    /// </summary>
    private int mIndex = 0;
    private UIMsgReceive _uiMsgRec = null;
    private bool mShowEffect = false;
    private float mEffectTime = 0.0f;
    private float mEffectUpdateTime = 0.25f;
    void Start()
    {
        isClosePanel = false;
        isClickPanel = false;
        width = 400;
        // Twice the anchor's local y, made positive; an anchor at y = 300 gives a panel 600 tall.
        height = Mathf.Abs((int)(Global.mRTAnchor.transform.localPosition.y + Global.mRTAnchor.transform.localPosition.y));
        Transform bgTrans = bgSprite.transform;
        bgSprite.transform.localScale = new Vector3(width, height, 1);
        cube.transform.localScale = new Vector3(width, height, 1);
        // bgSprite's position is the frame's top-left corner: corners sit right by width and down
        // by height from it, side edges sit at mid-height, top and bottom edges sit at mid-width,
        // and each edge is shortened by 50 to leave room for the corners.
        LSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x, bgTrans.localPosition.y - height / 2, -2f);
        LSprite.transform.localScale = new Vector3(50, height - 50, 1);
        LDSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x, bgTrans.localPosition.y - height, -2f);
        LTSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x, bgTrans.localPosition.y, -2f);
        RSprite.transform.localScale = new Vector3(50, height - 50, 1);
        RSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x + width, bgTrans.localPosition.y - height / 2, -1f);
        RDSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x + width, bgTrans.localPosition.y - height, -2f);
        RTSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x + width, bgTrans.localPosition.y, -2f);
        bdTexture.transform.position = RDSprite.transform.position;
        bdTexture.transform.localPosition += new Vector3(-60f, 65f, 0f);
        TSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x + width / 2, bgTrans.localPosition.y, -1);
        TSprite.transform.localScale = new Vector3(width - 50, 50, 0);
        DSprite.transform.localPosition = new Vector3(bgTrans.localPosition.x + width / 2, bgTrans.localPosition.y - height, -1);
        DSprite.transform.localScale = new Vector3(width - 50, 50, 0);
        // The clip centre is the middle of the bg box, and its size is width by height minus 11;
        // with bg at (0, 0) and height 600 that gives centre (200, -300) and size 400 by 589.
        panel.baseClipRegion = new Vector4((width / 2f) + bgTrans.localPosition.x, -((height / 2f) - bgTrans.localPosition.y), width, (height - 11));
        Close.transform.localPosition = new Vector3(Close.transform.localPosition.x - 5, bgTrans.localPosition.y - 5, -5);
        MoveVec = Close.transform.localPosition;
        // The icon sits left of Close by Close's x scale plus 235, on the same row.
        texture.transform.localPosition = new Vector3(Close.transform.localPosition.x - Close.transform.localScale.x - 235f, Close.transform.localPosition.y, -5);
        texture.transform.localScale = new Vector3(90, 90, 1);
        EffectSP.transform.localPosition = new Vector3(texture.transform.localPosition.x, texture.transform.localPosition.y, -6);
    }

    void Update()
    {
        // MoveVec is not updated here, so whenever its y differs from the anchor y minus this
        // object's y minus 10, Close and the icon are re-snapped to the bg top on every frame.
        if (MoveVec.y != Global.mRTAnchor.transform.localPosition.y - base.gameObject.transform.localPosition.y - 10)
        {
            Close.transform.localPosition = new Vector3(Close.transform.localPosition.x, bgSprite.transform.localPosition.y - 5, -5);
            texture.transform.localPosition = new Vector3(Close.transform.localPosition.x - Close.transform.localScale.x - 235f, Close.transform.localPosition.y, -5);
        }
        if (mShowEffect)
        {
            if (mEffectTime < mEffectUpdateTime)
            {
                // Dividing by timeScale turns scaled frame time back into real time, so the glow
                // keeps its pace under slow motion.
                mEffectTime += Time.deltaTime / Time.timeScale;
            }
            else
            {
                mEffectTime = 0f;
                int curIndex = 0;
                // Sprite names follow base_index with an index from 0 to 3: fx_3 becomes fx_0, and
                // fx with no underscore becomes fx_1, because a missing or failed parse leaves the
                // index at 0.
                string[] split = EffectSP.spriteName.Split('_');
                if (split.Length > 1)
                {
                    int.TryParse(split[1], out curIndex);
                }
                curIndex++;
                if (curIndex > 3)
                {
                    curIndex = 0;
                }
                EffectSP.spriteName = split[0] + "_" + curIndex;
            }
        }
    }

    public void SetEffect(string item_name)
    {
        // The glow stays hidden unless a quality and its matching display flag are found below.
        EffectSP.gameObject.SetActive(false);
        _uiMsgRec = Global.mUIReceive.GetComponent<UIMsgReceive>();
        bool find = false;
        int quality = 0;
        bool showEffect = false;
        // Locked on the same table object that UpdateData locks while it scans.
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterItemDef def in Global.mInterClient.mItemDesp2.Values)
            {
                if (def.mName == item_name)
                {
                    quality = def.mQuality;
                    find = true;
                    break;
                }
            }
        }
        // For an unknown name, request its description and poll again through UpdateData after 0.5
        // seconds; once ten requests are used up, quality stays 0 and no glow is shown.
        if (!find && mIndex < 10)
        {
            mIndex++;
            Global.mInterClient.GetItemDesp(0, item_name);
            base.StopCoroutine("UpdateData");
            base.StartCoroutine(UpdateData(item_name));
            return;
        }
        // Qualities 1 to 5 enable the glow only when the matching blue, purple, golden, orange or
        // red flag in DisplayMap is set; any other value leaves the glow off.
        switch (quality)
        {
            case 1:
                if (DisplayMap.mBlueEffectFlag)
                {
                    showEffect = true;
                }
                break;
            case 2:
                if (DisplayMap.mPurpleEffectFlag)
                {
                    showEffect = true;
                }
                break;
            case 3:
                if (DisplayMap.mGoldenEffectFlag)
                {
                    showEffect = true;
                }
                break;
            case 4:
                if (DisplayMap.mOrangeEffectFlag)
                {
                    showEffect = true;
                }
                break;
            case 5:
                if (DisplayMap.mRedEffectFlag)
                {
                    showEffect = true;
                }
                break;
        }
        mShowEffect = showEffect;
        EffectSP.gameObject.SetActive(showEffect);
    }

    IEnumerator UpdateData(string item_name)
    {
        // Gives the requested description half a second to arrive before the table is scanned
        // again.
        yield return new WaitForSeconds(0.5f);
        bool find = false;
        int quality = 0;
        bool showEffect = false;
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (InterItemDef def in Global.mInterClient.mItemDesp2.Values)
            {
                if (def.mName == item_name)
                {
                    quality = def.mQuality;
                    find = true;
                    break;
                }
            }
        }
        // If the item is still missing, request and reschedule while retries remain; past the
        // limit nothing changes, so the glow stays hidden as SetEffect left it.
        if (!find)
        {
            if (mIndex < 10)
            {
                mIndex++;
                Global.mInterClient.GetItemDesp(0, item_name);
                base.StopCoroutine("UpdateData");
                base.StartCoroutine(UpdateData(item_name));
            }
        }
        else
        {
            switch (quality)
            {
                case 1:
                    if (DisplayMap.mBlueEffectFlag)
                    {
                        showEffect = true;
                    }
                    break;
                case 2:
                    if (DisplayMap.mPurpleEffectFlag)
                    {
                        showEffect = true;
                    }
                    break;
                case 3:
                    if (DisplayMap.mGoldenEffectFlag)
                    {
                        showEffect = true;
                    }
                    break;
                case 4:
                    if (DisplayMap.mOrangeEffectFlag)
                    {
                        showEffect = true;
                    }
                    break;
                case 5:
                    if (DisplayMap.mRedEffectFlag)
                    {
                        showEffect = true;
                    }
                    break;
            }
            mShowEffect = showEffect;
            EffectSP.gameObject.SetActive(showEffect);
        }
    }

    public void Init(float y)
    {
    }

    public void SetBindingSprite(InterItem item)
    {
        // The Binding flag always shows Res_Binding. The Bound flag shows it only for items that
        // are not dissipative, so a dissipative item with only Bound set shows Res_UnBinding.
        if (((int)ItemFlag.Binding & item.mItemFlags) != 0 || !InterItemDef.IsDissipative(item.mTypeID))
        {
            if (((int)ItemFlag.Binding & item.mItemFlags) != 0)
                bdTexture.mainTexture = Res_Binding;
            else if ((item.mItemFlags & (int)ItemFlag.Bound) != 0)
                bdTexture.mainTexture = Res_Binding;
            else
                bdTexture.mainTexture = Res_UnBinding;
        }
        else
            bdTexture.mainTexture = Res_UnBinding;
    }

    private void ClosePanel()
    {
        // In mShowXunzhang mode, closing clears that mode and destroys the panel at once;
        // otherwise only isClosePanel is set, and the panel stays until code reading the flag acts
        // on it.
        if (DisplayMap.mShowXunzhang)
        {
            DisplayMap.mShowXunzhang = false;
            Destroy(this.gameObject);
            return;
        }
        isClosePanel = true;
    }

    private void ClickPanel()
    {
        isClickPanel = true;
    }
}
