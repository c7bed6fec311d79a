/*
 * Prompts the player about an item just placed in the bag: a skill book, an auto-use good, or
 * equipment. Init activates the object and passes a ChangeItemTipMsg to AddChangItemTip. That
 * method fills the reward icon with the item's type, count and bound state, requests the name and
 * quality colour through SetDesp, and starts a five-second countdown. When the countdown ends,
 * ChangeItem_Click uses the item through BagUseItem. CloseChange hides the panel, which also stops
 * the countdown coroutine. It then removes the item's entry from ChatMessage.ItemList, clears
 * ChatMessage.isChangItem, and asks ChatMessage to show its next item panel.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ChangItemTips : MonoBehaviour
{
       public UILabel ZHANDOULI;
       public UILabel NAME;
       public UILabel TIME;
       public int position;
       public int typeID;
       InterMsg.InterItem It;
       public GameObject mGoods;
       public Transform mGoodsTF;
		private RewardItem mRewar;
       private GameObject mRewarObj;
		
       public GameObject upIco;

       public UIGrid itemGrid;
       public GameObject infoItem;
		
       public UILabel tipLabel;
       public UILabel useLabel;

       int time = 0;
       public int count = 1;

       /// <summary>
       /// Prefix for the countdown button text, reassigned for each item category in
       /// AddChangItemTip.
       /// </summary>
       private string useType = "立即装备";

       public void Init (object param)
       {
               gameObject.SetActive (true);
               AddChangItemTip (param);
       }

       void Start ()
       {
               ChatMessage.isChangItem = true;
               infoItem.SetActive (false);
       }

       /// <summary>
       /// With time at 5, the label shows 5 down to 1 a second apart, and the item is then used
       /// automatically.
       /// </summary>
       IEnumerator AutoUseGoods ()
       {
               while (time > 0) {
                       useLabel.text = useType + "[00ff00](" + time + "s)[-]";
                       yield return new WaitForSeconds (1);
                       time --;
               }
               ChangeItem_Click ();
       }

       public void AddChangItemTip (object msg)
       {
               // The reward icon is created once and reused on later calls.
               if (mRewarObj == null)
               {
                GameObject rewardObj = Instantiate(mGoods) as GameObject;
                rewardObj.transform.parent = mGoodsTF;
                rewardObj.transform.localPosition = Vector3.zero;
                rewardObj.transform.localScale = Vector3.one;
                mRewarObj = rewardObj;
                mRewar = rewardObj.GetComponent<RewardItem>();
               }

               // The parameter must be a boxed ChangeItemTipMsg; any other type throws here.
               ChangeItemTipMsg  changeItemTipMsg = (ChangeItemTipMsg)msg;
               position = changeItemTipMsg.pos;
               typeID = changeItemTipMsg.typeID;
		
               time = 5;
               if (InterMsg.InterItemDef.IsSkillBook (typeID)) {
                       tipLabel.text = "获得新技能书";
                       useType = "立即学习";
                       upIco.SetActive (false);
               } else if (InterMsg.InterItemDef.IsAutoUseGoods (typeID)) {
                       tipLabel.text = "使用物品";
                       useType = "立即使用";
                       upIco.SetActive (false);
                       // For auto-use goods, count comes from the stack size of the bag item at
                       // the same position, and the last match wins. Other categories keep the
                       // current count, which CloseChange resets to 1.
                       foreach (InterMsg.InterItem tt in Global.mInterClient.mMainCharacter.mItems.Values) {
                               if (position == tt.mPosition) {
                                       count = tt.mZipNum;
                               }
                       }
			
               } else {
                       tipLabel.text = "获得新装备";
                       useType = "立即装备";
                       upIco.SetActive (true);
               }

               if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && Global.mInterClient.mMainCharacter.mItems != null) {
                       lock (Global.mInterClient.mMainCharacter.mItems) {
                               // Finds the bag item with the same type and position, so the bound
                               // flags below come from that item.
                               foreach (object tmpItem in Global.mInterClient.mMainCharacter.mItems.Values) {
                                       InterMsg.InterItem item = tmpItem as InterMsg.InterItem;
                                       if (item.mTypeID == typeID && item.mPosition == position) {
                                               It = item;
                                               break;
                                       }
                               }
                       }
               }
               bool BIND = false;
               // An item counts as bound if flag bit 1 is set, or if it is not dissipative and bit
               // 2 is set. With flags 2, a non-dissipative item is bound and a dissipative one is
               // not.
               if (It != null && ((It.mItemFlags & 1) != 0 || !InterMsg.InterItemDef.IsDissipative (It.mTypeID))) {

                       if ((It.mItemFlags & 1) != 0) {
                               BIND = true;
                       } 
                       else if ((It.mItemFlags & 2) != 0) {
                               BIND = true;
                       }
                       
               }
               mRewar.AutoSetData (typeID, count.ToString(),BIND);

               EquipUtil.GetDesp (typeID, SetDesp, null);
               StartCoroutine (AutoUseGoods ());
       }
	
       void SetDesp (InterMsg.InterItemDef itemDef, object param)
       {
               if (itemDef != null) {
                       NAME.text = itemDef.mName;
                       ZHANDOULI.text = "+" + itemDef.mComatEffectiveness;
                       // Quality 1 to 5 selects green, blue, purple, red or orange; any other
                       // value gives white.
                       switch (itemDef.mQuality) {
                       case 1:
                       NAME.color = 
                                       new Color(0f,1f,0f);
                               break;
                       case 2:
                               NAME.color = 
                                       new Color(0f/255f,177f/255f,255f/255f);
                               break;
                       case 3:
                               NAME.color = 
                                       new Color(241f/255f,00f/255f,255f/255f);
                               break;
                       case 4:
                               NAME.color = 
                                       new Color(255f/255f,00f/255f,00f/255f);
                               break;
                       case 5:
                               NAME.color = 
                                       new Color(255f/255f,132f/255f,00f/255f);
                               break;
                       default:
                               NAME.color = 
                                       new Color(255f/255f,255f/255f,255f/255f);
                               break;
                       }
               }
       }
	
       /// <summary>
       /// Adds one "name min - max" line to the grid from the hidden template, then repositions the
       /// grid so new lines stack.
       /// </summary>
       private void CreatLabel (string name, string min, string max)
       {
               GameObject go = Instantiate (infoItem, Vector3.zero, Quaternion.identity) as GameObject;
               go.SetActive (true);
               go.transform.parent = itemGrid.transform;
               go.transform.localScale = Vector3.one;
               StringBuilder sb = new StringBuilder ();
               sb.Append ("[beb3a7]");
               sb.Append (name);
               sb.Append ("[-]  ");
               sb.Append ("[00ff00]");
               sb.Append (min);
               sb.Append (" - ");
               sb.Append (max);
               sb.Append ("[-]");
			
               go.GetComponent<UILabel> ().text = sb.ToString ();
               itemGrid.Reposition ();
       }

       public void ChangeItem_Click ()
       {
               // Uses count items from the bag position recorded by AddChangItemTip.
               Global.mInterClient.BagUseItem (position, typeID, count);
               CloseChange ();
       }

       public void Close()
       {
               CloseChange();
       }
		
       public void CloseChange (bool gc_clean = true)
       {
               // Resetting count keeps a stack size from an auto-use item from carrying over to
               // the next tip.
               count = 1;
               gameObject.SetActive (false);
			
               // The pending entry is removed before ShowItemChangePanel runs, so the same
               // position is not offered again.
               if (Global.uiMsgReceive._ChatMessage.ItemList.ContainsKey (position)) {
                       Global.uiMsgReceive._ChatMessage.ItemList.Remove (position);
               }	
               ChatMessage.isChangItem = false;
               Global.uiMsgReceive._ChatMessage.ShowItemChangePanel ();
               It = null;
       }

       /// <summary>
       /// Payload expected by Init and AddChangItemTip: the bag position and item type of the new
       /// item.
       /// </summary>
       public struct ChangeItemTipMsg
       {
               public int pos;
               public int typeID;

       }

       public void ButtonSound ()
       {
               Global.OpenCloseSound ();
       }

}
