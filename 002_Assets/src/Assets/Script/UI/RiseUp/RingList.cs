/*
 * Shows one ring entry in a list. Show stores the ring details, requests the icon asynchronously,
 * fills the name and status labels and reveals the row. LoadDone applies the icon when its bytes
 * arrive, and OnClick passes the stored details to the SpecialRing panel. Show must run before
 * RingType or OnClick, since both read the stored details.
 */
using UnityEngine;
using ZalvaNo;

public class RingList : MonoBehaviour
{
    public UITexture ringTexture;
    public UILabel ringNameLabel;
    public UILabel getWayLabel;
    public GameObject buttonBeChose;
    public SpecialRing specialRing;
    public GameObject redPoint;

    private RingDetail _RingDetail;
    public int RingType
    {
        get { return _RingDetail.ringType; }
    }

    public void Show(RingDetail ringDetail)
    {
        _RingDetail = ringDetail;

        // For a ringType of 3 this requests data/r/3.png, and LoadDone receives the bytes.
        var path = "data/r/" + _RingDetail.ringType + ".png";
        Global.netload.LoadData(path, LoadDone, null, true);
        
        ringNameLabel.text = _RingDetail.ringName;
        gameObject.name = _RingDetail.ringType.ToString();

        gameObject.SetActive(true);

        redPoint.SetActive(ringDetail.isRedpoint);
        if(_RingDetail.isActive) //若已激活
        {
            getWayLabel.gameObject.SetActive(false);
        }
        else //若未激活
        {
            // An inactive ring with a red point is marked as activatable in green; otherwise its
            // acquisition text is shown.
            if (_RingDetail.isRedpoint)
            {
                getWayLabel.text = "[00ff00]可激活";
            }
            else
            {
                getWayLabel.text = _RingDetail.getWay;
            }
            getWayLabel.gameObject.SetActive(true);
        }
    }
    private void LoadDone(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        // A null result or a failed conversion leaves the previous texture in place.
        if (bytes != null)
        {
            var t = Global.byte2texture(bytes);
            if (t != null)
            {
                ringTexture.mainTexture = t;
                t = null;
            }
            bytes = null;
        }
    }
    public void OnClick()
    {
        // SwitchRing gets the details before currentRingType is set to this row's type.
        specialRing.SwitchRing(_RingDetail);
        specialRing.currentRingType = RingType;
    }
}
