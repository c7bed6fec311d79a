/*
 * Fades a name label, switches panel depth and background for a focused look, and sizes and places
 * a texture from a per-item layout table. Clicks and drags are not handled here; they are turned
 * into Left_Click or Right_Click calls on the object in mTarget, based on horizontal position.
 * ScaleUp and ScaleDown only set a fade flag, and Update then moves the alpha a little each frame
 * until the flag's bound is reached. Each call clears the opposite flag, so the most recent call
 * decides the direction of the fade. SetTexture reads its layout by TypeID, so TypeID has to be
 * set before it is called.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// mPanel, mBG, mTexture and mName are used without checks by the methods that touch them, so they
/// have to be assigned, normally in the Inspector, before those methods run.
/// </summary>
public class SQSJ : MonoBehaviour
{
    public UIPanel mPanel;
    public UISprite mBG;
    public UITexture mTexture;
    public UILabel mName;
    /// <summary>
    /// Receiver of step commands. Every input handler does nothing while this is null. On_Click
    /// also needs a JingLian component on it, while On_DragOver reaches it through SendMessage by
    /// method name.
    /// </summary>
    public GameObject mTarget;
    /// <summary>
    /// Key into InterMsg.InterItemDef.shenqi read by SetTexture. An id missing from that table
    /// leaves the texture as it was.
    /// </summary>
    public int TypeID;
    public int mIndex;
    
    /// <summary>
    /// Fade flags. ScaleUp and ScaleDown each set one and clear the other, so they are never both
    /// true after either call. Update clears a flag once its bound is reached.
    /// </summary>
    bool AlphaUp = false;
    bool AlphaDown = false;
    /// <summary>
    /// Screen x of the first touch, captured in On_Press. On_DragOver compares against it, and it
    /// keeps its value until the next press.
    /// </summary>
    float DragPosX;
    /// <summary>
    /// Moves the label alpha by Time.deltaTime each frame, which is one unit per second, so a full
    /// 0.7 to 1 fade takes about 0.3 seconds in either direction. Overshoot is clamped to the bound
    /// on the frame it happens; for example, 0.98 plus 0.05 becomes 1 and AlphaUp drops.
    /// </summary>
    void Update()
    {
        if (AlphaUp)
        {
            mName.alpha += Time.deltaTime;
            if (mName.alpha > 1)
            {
                mName.alpha = 1;
                AlphaUp = false;
            }
        }
        if (AlphaDown)
        {
            mName.alpha -= Time.deltaTime;
            if (mName.alpha < 0.7f)
            {
                mName.alpha = 0.7f;
                AlphaDown = false;
            }
        }    
    }
    /// <summary>
    /// Starts the brighten fade. The label is first snapped to 0.7, so the fade always begins from
    /// the dimmed level, and AlphaDown is cleared to stop a fade still running the other way. If
    /// the alpha is already 1, nothing changes, so repeated calls on an entry that is already
    /// bright leave it as it is.
    /// </summary>
    public void ScaleUp(float Scale,float mTime)
    {
        if (mTexture.transform.localScale.x < Scale)
        {        
        }
        if (mName.alpha < 1.0f)
        {
            mName.alpha = 0.7f;
            AlphaDown = false;
            AlphaUp = true;
        }
    }
    /// <summary>
    /// Mirror of ScaleUp. From any alpha above 0.7 it snaps the label to 1 and starts dimming. An
    /// entry already at 0.7 or lower is left alone.
    /// </summary>
    public void ScaleDown(float Scale, float mTime)
    {        
        if (mTexture.transform.localScale.x > Scale)
        {            
        }
        if (mName.alpha > 0.7f)
        {
            mName.alpha = 1;
            AlphaUp = false;
            AlphaDown = true;
        }
    }
    void OnDestroy()
    {
        
    }
    /// <summary>
    /// Turns a click into a step on mTarget's JingLian by comparing the pointer's world x with the
    /// background's world x. A click to the right of the background calls Left_Click, and a click
    /// to the left calls Right_Click; an exact match does nothing. Example: with the background at
    /// x 0.2 and the pointer at 0.5, Left_Click is called.
    /// </summary>
    public void On_Click()
    {
        if (mTarget != null)
        {
            JingLian mComponent = mTarget.GetComponent<JingLian>();
            if (mComponent != null)
            {
                // Input.mousePosition is in screen pixels, so it is converted through the UI
                // camera before it is compared with a world-space transform position.
                Vector3 pos = UICamera.mainCamera.ScreenToWorldPoint(Input.mousePosition);
                if (pos.x == mBG.transform.position.x)
                {
                    return;
                }
                else if (pos.x > mBG.transform.position.x)
                {
                    mComponent.Left_Click();
                }
                else
                {
                    mComponent.Right_Click();
                }
            }
        }
    }
    /// <summary>
    /// Records where the first touch went down. It reads Input.GetTouch(0), so it relies on a touch
    /// being active rather than a mouse press.
    /// </summary>
    public void On_Press()
    {
        if (mTarget != null)
        {
            DragPosX = Input.GetTouch(0).position.x;
        }
    }
    /// <summary>
    /// Compares the current first-touch x with the x stored in On_Press. A move to the right sends
    /// Right_Click, a move to the left sends Left_Click, and no horizontal movement sends nothing.
    /// DragPosX is not updated here, so every call compares against the press point; for example, a
    /// press at 300 followed by drag-overs at 340 and 360 sends Right_Click both times.
    /// </summary>
    public void On_DragOver()
    {        
        if (mTarget != null)
        {
            if (Input.GetTouch(0).position.x > DragPosX)
            {
                mTarget.SendMessage("Right_Click");
            }
            else if (Input.GetTouch(0).position.x < DragPosX)
            {
                mTarget.SendMessage("Left_Click");
            }
        }
    }
    /// <summary>
    /// Focused look: panel depth 99 draws this entry above panels left at 98, and the background is
    /// shown and resized to its sprite's native pixel size.
    /// </summary>
    void ScaleUpOver()
    {
        mPanel.depth = 99;
        mBG.gameObject.SetActive(true);
        mBG.MakePixelPerfect();
    }
    /// <summary>
    /// Unfocused look: depth goes back to 98 and the background is hidden. Its size is left as
    /// ScaleUpOver set it.
    /// </summary>
    void ScaleDownOver()
    {
        mPanel.depth = 98;
        mBG.gameObject.SetActive(false);
    }
    /// <summary>
    /// Sizes and offsets mTexture from the shenqi entry for TypeID, which must contain both a
    /// "type" and a "level" key. Type picks a band of hundreds (0–99, 100–199 or 200–299), its
    /// remainder modulo 100 picks one of three tables, and level 1 to 6 picks width, height and
    /// local position. Example: type 102 at level 1 falls in the 100–199 band, and 102 % 100 = 2,
    /// which gives 210 by 234 at (20, -120, 0).
    /// </summary>
    public void SetTexture()
    {
        if (InterMsg.InterItemDef.shenqi.ContainsKey(TypeID))
        {
            Dictionary<string, int> mDic = InterMsg.InterItemDef.shenqi[TypeID];
            if (mDic.ContainsKey("type") && mDic.ContainsKey("level"))
            {
                // Band 0–99. The remainder 0 and 1 tables are the same in all three bands; only
                // the remainder 2 table differs per band. A remainder other than 0, 1 or 2 matches
                // no case and leaves the texture untouched.
                if (mDic["type"] > -1 && mDic["type"] < 100)
                {
                    // In this band the range check keeps the type below 100, so the remainder
                    // equals the type itself.
                    switch (mDic["type"] % 100)
                    {
                        // Remainder 0 table. Levels 1 to 3 sit 2 units left of centre at -75 or
                        // -70, and levels 4 to 6 are centred at -80.
                        case 0:
                            // Each level sets width, height and local position together, so
                            // nothing from an earlier call survives.
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 150;
                                    mTexture.height = 180;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 2:
                                    mTexture.width = 172;
                                    mTexture.height = 188;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 3:
                                    mTexture.width = 192;
                                    mTexture.height = 182;
                                    mTexture.transform.localPosition = new Vector3(-2, -70, 0);
                                    break;
                                case 4:
                                    mTexture.width = 171;
                                    mTexture.height = 187;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 221;
                                    mTexture.height = 203;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 6:
                                    mTexture.width = 231;
                                    mTexture.height = 184;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                // Any level outside 1 to 6, including 0 or a negative value, falls
                                // back to a 100 by 100 texture at the local origin; every level
                                // switch ends this way.
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                        // Remainder 1 table. Its positions match remainder 0, and only the sizes
                        // at levels 1, 2, 3 and 6 differ.
                        case 1:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 162;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 2:
                                    mTexture.width = 166;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 3:
                                    mTexture.width = 176;
                                    mTexture.height = 172;
                                    mTexture.transform.localPosition = new Vector3(-2, -70, 0);
                                    break;
                                case 4:
                                    mTexture.width = 171;
                                    mTexture.height = 187;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 221;
                                    mTexture.height = 203;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 6:
                                    mTexture.width = 187;
                                    mTexture.height = 183;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                        // Remainder 2 for band 0–99. Unlike remainders 0 and 1, levels 1, 2, 3 and
                        // 6 are shifted right by 15 to 25 units.
                        case 2:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 162;
                                    mTexture.height = 182;
                                    mTexture.transform.localPosition = new Vector3(18, -80, 0);
                                    break;
                                case 2:
                                    mTexture.width = 178;
                                    mTexture.height = 194;
                                    mTexture.transform.localPosition = new Vector3(20, -85, 0);
                                    break;
                                case 3:
                                    mTexture.width = 167;
                                    mTexture.height = 151;
                                    mTexture.transform.localPosition = new Vector3(25, -60, 0);
                                    break;
                                case 4:
                                    mTexture.width = 187;
                                    mTexture.height = 161;
                                    mTexture.transform.localPosition = new Vector3(0, -82, 0);
                                    break;
                                case 5:
                                    mTexture.width = 159;
                                    mTexture.height = 163;
                                    mTexture.transform.localPosition = new Vector3(0, -84, 0);
                                    break;
                                case 6:
                                    mTexture.width = 194;
                                    mTexture.height = 149;
                                    mTexture.transform.localPosition = new Vector3(15, -75, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                    }
                }
                else if (mDic["type"] > 99 && mDic["type"] < 200)
                {
                    // Band 100–199. Type 150 gives remainder 50, which matches no case, so only
                    // types 100, 101 and 102 change the texture here.
                    switch (mDic["type"] % 100)
                    {
                        case 0:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 150;
                                    mTexture.height = 180;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 2:
                                    mTexture.width = 172;
                                    mTexture.height = 188;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 3:
                                    mTexture.width = 192;
                                    mTexture.height = 182;
                                    mTexture.transform.localPosition = new Vector3(-2, -70, 0);
                                    break;
                                case 4:
                                    mTexture.width = 171;
                                    mTexture.height = 187;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 221;
                                    mTexture.height = 203;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 6:
                                    mTexture.width = 231;
                                    mTexture.height = 184;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                        case 1:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 162;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 2:
                                    mTexture.width = 166;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 3:
                                    mTexture.width = 176;
                                    mTexture.height = 172;
                                    mTexture.transform.localPosition = new Vector3(-2, -70, 0);
                                    break;
                                case 4:
                                    mTexture.width = 171;
                                    mTexture.height = 187;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 221;
                                    mTexture.height = 203;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 6:
                                    mTexture.width = 187;
                                    mTexture.height = 183;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                        // Remainder 2 for band 100–199. Levels 1 to 3 are shifted right by 20 and
                        // levels 4 to 6 are centred, with vertical offsets running from -75 down
                        // to -120.
                        case 2:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 210;
                                    mTexture.height = 234;
                                    mTexture.transform.localPosition = new Vector3(20, -120, 0);
                                    break;
                                case 2:
                                    mTexture.width = 158;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(20, -100, 0);
                                    break;
                                case 3:
                                    mTexture.width = 162;
                                    mTexture.height = 176;
                                    mTexture.transform.localPosition = new Vector3(20, -75, 0);
                                    break;
                                case 4:
                                    mTexture.width = 176;
                                    mTexture.height = 208;
                                    mTexture.transform.localPosition = new Vector3(0, -105, 0);
                                    break;
                                case 5:
                                    mTexture.width = 183;
                                    mTexture.height = 183;
                                    mTexture.transform.localPosition = new Vector3(0, -100, 0);
                                    break;
                                case 6:
                                    mTexture.width = 176;
                                    mTexture.height = 182;
                                    mTexture.transform.localPosition = new Vector3(0, -95, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                    }
                }
                else if (mDic["type"] > 199 && mDic["type"] < 300)
                {
                    // Band 200–299. Negative types and types of 300 or more fall outside every
                    // band and leave the texture unchanged.
                    switch (mDic["type"] % 100)
                    {
                        case 0:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 150;
                                    mTexture.height = 180;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 2:
                                    mTexture.width = 172;
                                    mTexture.height = 188;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 3:
                                    mTexture.width = 192;
                                    mTexture.height = 182;
                                    mTexture.transform.localPosition = new Vector3(-2, -70, 0);
                                    break;
                                case 4:
                                    mTexture.width = 171;
                                    mTexture.height = 187;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 221;
                                    mTexture.height = 203;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 6:
                                    mTexture.width = 231;
                                    mTexture.height = 184;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                        case 1:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 162;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 2:
                                    mTexture.width = 166;
                                    mTexture.height = 178;
                                    mTexture.transform.localPosition = new Vector3(-2, -75, 0);
                                    break;
                                case 3:
                                    mTexture.width = 176;
                                    mTexture.height = 172;
                                    mTexture.transform.localPosition = new Vector3(-2, -70, 0);
                                    break;
                                case 4:
                                    mTexture.width = 171;
                                    mTexture.height = 187;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 221;
                                    mTexture.height = 203;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 6:
                                    mTexture.width = 187;
                                    mTexture.height = 183;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                        // Remainder 2 for band 200–299. Example: type 202 at level 6 gives 135 by
                        // 147 at (10, -80, 0), the smallest size among levels 1 to 6 in any table.
                        case 2:
                            switch (mDic["level"])
                            {
                                case 1:
                                    mTexture.width = 198;
                                    mTexture.height = 180;
                                    mTexture.transform.localPosition = new Vector3(0, -80, 0);
                                    break;
                                case 2:
                                    mTexture.width = 162;
                                    mTexture.height = 186;
                                    mTexture.transform.localPosition = new Vector3(10, -90, 0);
                                    break;
                                case 3:
                                    mTexture.width = 148;
                                    mTexture.height = 160;
                                    mTexture.transform.localPosition = new Vector3(10, -80, 0);
                                    break;
                                case 4:
                                    mTexture.width = 159;
                                    mTexture.height = 163;
                                    mTexture.transform.localPosition = new Vector3(20, -80, 0);
                                    break;
                                case 5:
                                    mTexture.width = 180;
                                    mTexture.height = 181;
                                    mTexture.transform.localPosition = new Vector3(10, -95, 0);
                                    break;
                                case 6:
                                    mTexture.width = 135;
                                    mTexture.height = 147;
                                    mTexture.transform.localPosition = new Vector3(10, -80, 0);
                                    break;
                                default:
                                    mTexture.width = 100;
                                    mTexture.height = 100;
                                    mTexture.transform.localPosition = new Vector3(0, 0, 0);
                                    break;
                            }
                            break;
                    }
                }
            }
        }
    }

}
