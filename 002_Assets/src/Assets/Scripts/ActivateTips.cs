/*
 * Shows a skill-activation tip. GetSkillActive receives a skill type ID and finds the matching
 * skill on the main character. It shows that skill's name, loads its icon image asynchronously,
 * and for skills whose definition has skill_Type 1 dispatches a message with the icon's world
 * position. Start places the panel relative to the right-top anchor and caches the chat message
 * component, and OnDestroy clears that component's IsShowSkillTip flag. Two and a half seconds
 * after GetSkillActive runs, StartAnim shrinks the panel and slides it away, then closes it
 * through UIManager.
 */
using UnityEngine;
using DG.Tweening;
using ZalvaNo;
using System.Collections.Generic;

public class ActivateTips : ZalvaNo.AFUI
{
       public UILabel NameLabel;
       public UITexture SkillTex;
       public ChatMessage _ChatMessage;
       float time = 0;
	
       /// <summary>
       /// Set only when a skill matching the requested ID is found; while it is null the dispatch
       /// step at the end of GetSkillActive is skipped.
       /// </summary>
       private InterMsg.InterSkill mInterSkill;
       private int mSkilltype;
       public override void AFUIInit (object param)
       {
               GetSkillActive (param);
       }

       void OnDestroy ()
       {
               _ChatMessage.IsShowSkillTip = false;
       }

       void Start ()
       {
               // Places the tip 265 units left of the anchor's x and 320 above its negated y; an
               // anchor at (600, 300) puts the tip at (335, 20).
               transform.localPosition = new Vector3 (Global.mRTAnchor.transform.localPosition.x - 265, -Global.mRTAnchor.transform.localPosition.y + 320, 0);
               _ChatMessage = Global.uiMsgReceive._ChatMessage;
       }
	
       public void GetSkillActive (object msg)
       {
               // With no character or skills the panel closes at once, so the exit animation is
               // never scheduled.
               if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null || Global.mInterClient.mMainCharacter.mSkills == null) {
                       CloseActivate ();
                       return;
               }
               // Scheduled before the lookup, so the tip animates out and closes even when no
               // skill matches the ID.
               Invoke ("StartAnim", 2.5f);

               // The parameter must be a boxed int; any other type throws InvalidCastException
               // here.
               int SkillID = (int)msg;

               // Holds the skills collection's lock while enumerating it, so code locking the same
               // object cannot change it during the loop.
               lock (Global.mInterClient.mMainCharacter.mSkills) {
                       foreach (object key in Global.mInterClient.mMainCharacter.mSkills.Keys) {
                               InterMsg.InterSkill interSkill = (InterMsg.InterSkill)Global.mInterClient.mMainCharacter.mSkills [key];

                               InterMsg.InterSkillDef skillDef = SkillParam.GetInterSkillDef (interSkill.mTypeID, interSkill.mLevel);

                               if (interSkill.mTypeID == SkillID) {
                                       // A skill of type 401 loads "data/s/skill401.jpg"; LoadDone
                                       // receives the bytes later and applies them to SkillTex.
                                       string fileName = "data/s/skill" + interSkill.mTypeID + ".jpg";
                                       Global.netload.LoadData (fileName, LoadDone, null, false);
									
                                       NameLabel.text = skillDef.skillName;
									
                                       if (interSkill.mTypeID == 401 || interSkill.mTypeID == 504 || interSkill.mTypeID == 405) {
                                               DisplayMap.mTarget.SetDefaultSkill (interSkill.mTypeID);
                                               DisplayMap.mOneSkill = interSkill.mTypeID;
                                       }
                                       mInterSkill = interSkill;
                                       mSkilltype = SkillID;
                                       break;
                               }
                       }
               }

               if (mInterSkill != null && SkillParam.data != null) {
                       // Scans the first column of each SkillParam.data row for the skill's type,
                       // and the break sends at most one message for a matched row whose
                       // definition has skill_Type 1.
                       for (int i=0; i<SkillParam.data.GetLength(0); i++) {
                               if (SkillParam.data [i, 0] == mInterSkill.mTypeID) { 
                                       InterMsg.InterSkillDef interSkillDef = SkillParam.GetInterSkillDef (mInterSkill.mTypeID, mInterSkill.mLevel);
                                       if (interSkillDef.skill_Type == 1) {
                                               Dictionary<string,object> dic = new Dictionary<string, object> ();
                                               dic ["SkillID"] = mSkilltype;
                                               dic ["Pos"] = SkillTex.transform.position;
                                               MsgDispatch.SendMsg (32814, dic, false);
                                               break;
                                       }
                               }

                       }
               }
       }
	
       private void LoadDone (object retValue, object param)
       {
               byte[] data = (byte[])retValue;
               // A failed load yields null and leaves SkillTex unchanged.
               if (data != null) {
                       Texture2D texture = Global.byte2texture (data);
                       if (texture != null) {
                               // Builds a new material from the Rotary shader with the skill image
                               // as main texture and the Rotary mask as _Mask.
                               Material _mat = new Material (Global.uiMsgReceive.Rotary.button_shader);
                               _mat.SetTexture ("_MainTex", texture);
                               _mat.SetTexture ("_Mask", (Texture)Global.uiMsgReceive.Rotary.yuanMask);
                               SkillTex.material = _mat;
                               _mat = null;
                               texture = null;
                       }
                       data = null;
               }
       }
	
       private void StartAnim ()
       {
               // Scales to nearly zero over 0.4 s, and the panel is closed only when this tween
               // completes.
               Tweener ScaleTweener = gameObject.transform.DOScale (new Vector3 (0.001f, 0.001f, 1), 0.4f);
               ScaleTweener.SetEase (Ease.Linear);
               ScaleTweener.OnComplete (CloseActivate);

               // Moves 200 right and 40 down over the same 0.4 s, so the slide ends as the shrink
               // closes the panel.
               Vector3 pos = new Vector3 (base.transform.localPosition.x + 200, base.transform.localPosition.y - 40);
               Tweener MoveTweener = gameObject.transform.DOLocalMove (pos, 0.4f, false);
               MoveTweener.SetEase (Ease.Linear);
       }
       public void CloseActivate ()
       {
               UIManager.GetInstance ().Close ("activatetipspanel");
       }
}
