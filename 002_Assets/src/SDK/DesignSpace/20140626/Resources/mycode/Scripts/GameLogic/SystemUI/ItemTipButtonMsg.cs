/*
 * Handles a click on one button of the item tip: it plays the click sound and runs the callback
 * that ItemTipPanel.InitButton set. Before a callback runs, readyClose is set to true, so the
 * callback can clear it to keep the tip open; otherwise the tip closes.
 */
using UnityEngine;

public class ItemTipButtonMsg : MonoBehaviour {

    #region <<委托>>
    public delegate void ClickCallBack();
    #endregion

    ItemTipPanel tipPanel = null;

    ClickCallBack callBack = null;

    public void SetItemTipPanel(ItemTipPanel tipPanel) {
        this.tipPanel = tipPanel;
    }

    public void SetCallBack(ClickCallBack callBack) {
        this.callBack = callBack;
    }

    void OnClick() {
        Global.OpenCloseSound();
        if(callBack != null) {
            tipPanel.readyClose = true;
            callBack();
        }

        if(tipPanel.readyClose) {
            tipPanel.CloseTip();
        }
    }
}
