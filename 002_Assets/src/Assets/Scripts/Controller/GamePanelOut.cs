/*
 * Unity component storing a panel target choice and a UI message receiver.
 */
using UnityEngine;
using ZalvaNo;

public class GamePanelOut : MonoBehaviour
{
    public enum PanelName
    {
        QUITOTHERPANEL = 0,
    }
    public PanelName OutTarget;
    public UIMsgReceive _UIMSG;

    void OnClick()
    {
    }
}
