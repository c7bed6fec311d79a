/*
 * TargetData pairs an item with a binding flag that defaults to false. EquipButton is an item slot
 * that turns presses into clicks, double clicks and long-press drags. A press records the start
 * position, and Update counts the hold time. After 0.4 s of holding without real movement, the
 * slot moves to a drag parent and hands the press to DragTarget. On release the slot restores its
 * depth and parent. It then reports either the move offset to Equip.DragHandler or the end
 * position to Transaction.CheckPos. Clicks are deferred in Update so that a double click within
 * 0.2 s replaces the single click.
 */
using UnityEngine;

public class TargetData
{
	public InterMsg.InterItem it;
	public bool Binding=false;
}

public class EquipButton:MonoBehaviour{
	public bool isPortable;
 	public Transaction TransactionTarget;
	public Equip Target;
	public PortableShop mPortableShop;

	public string ClickMessage;
	public string DargMessage = string.Empty;
	public int buttonNum;
	public int ItemPos = 0;   // 这个背包格子的索引.
	Vector3 buttonPos;
	bool isClick = false;
	public bool isDrag;
	public bool isEquip = true;
    public bool isSend = true;
	public UIDragObject DragTarget;
	public UIDragScrollView _UIDragScrollView;
	float _time = 0f;
	/// <summary>
	/// Always sent as 1 in the fourth slot of the drag message.
	/// </summary>
	float EquipType = 1f;
	bool isEnter = false;
	/// <summary>
	/// Set when a drag frame moves 2 or more units on an axis; blocks the long-press drag until
	/// release.
	/// </summary>
	bool isDrags = false;
	public GameObject ItemPanel;
	/// <summary>
	/// Stops repeated press-down events from resetting the start position before a release.
	/// </summary>
	bool TouchDown =false;
	/// <summary>
	/// Turns off long-press dragging only; click handling in Update still runs.
	/// </summary>
	public bool NoClickDrag = false;
	public bool OpenDoubleClick = false;
	Transform MyTransform;
	UITexture iconTexture = null;

	void Start () {
		MyTransform = gameObject.transform;
	}
	void Update(){

		if(!NoClickDrag)
		{
			if(isDrag && isClick){
				// Dividing by timeScale gives unscaled time, e.g. deltaTime 0.01 at timeScale 0.5
				// adds 0.02.
				_time += Time.deltaTime / Time.timeScale;
				if (_time > 0.4f && !isDrags){
					// Z goes to 0 while dragging; release sets it to -4 for equip slots or -1
					// otherwise.
					MyTransform.localPosition=new Vector3(MyTransform.localPosition.x,MyTransform.localPosition.y,0);
					if(isEquip){
						MyTransform.parent = Target.mItemPanelDrag;
					}else{
						MyTransform.parent = TransactionTarget.ItemPanel;
					}
					EquipSpr Sprs =this.GetComponent<EquipSpr>();
					if(Sprs != null)
					{
						iconTexture = Sprs.TheTexture;
						if(iconTexture != null)
						{
							iconTexture.gameObject.SetActive(false);
							// The icon is hidden for 0.1 s, and ActiveTexture shows it again.
							this.Invoke("ActiveTexture",0.1f);
						}
					}		
					// Velvovan_iSDiy false marks a drag in progress, and the release branch
					// reports a drop only in that case.
					DragTarget.Velvovan_iSDiy = false;
					_UIDragScrollView.OnPress(false);
					_UIDragScrollView.enabled = false;
					DragTarget.OnPress(true);
					DragTarget.mTouchID = 0;	
					// Clearing isClick makes this block run once per press.
					isClick = false;
					if(Target!=null)
					{						
						Target.IsGoodsDrag = true;
					}
				}else{
					if(Target!=null)
					{
						Target.IsGoodsDrag = false;
					}
				}
			}
		}		

        if (doubleClick || oneClick)
        {
            // The first click starts the timer; a second click within 0.2 s sets doubleClick, so
            // only one action fires. Clicks at 0 and 0.15 s count as a double click.
            if (clickTime > 0.2f)
            {
                if (doubleClick)
                {
                    if (!OpenDoubleClick)
                    {
                        // With OpenDoubleClick off, a double click acts as a single click.
                        ClickSend();
                    }
                    else
                    {
                        DoubleClickSend();
                    }
                }
                else if (oneClick)
                {
                    ClickSend();
                }

                oneClick = false;
                doubleClick = false;
                clickTime = 0;
            }
            else
                clickTime += Time.deltaTime / Time.timeScale;
        }
	}
    /// <summary>
    /// Drops pending clicks; clickTime keeps its value.
    /// </summary>
    public void ResetState()
    {
        oneClick=false;
        doubleClick=false;
    }
	
	 void ActiveTexture()
	 {
	 			if(iconTexture != null)
				{
					iconTexture.gameObject.SetActive(true);
				}
	 }
     bool oneClick = false;
     bool doubleClick = false;
     float clickTime = 0;
    void OnClick(){
        oneClick = true;
    }

    /// <summary>
    /// With isSend, it sends ClickMessage and buttonNum to the Equip or Transaction target;
    /// otherwise it asks that target to show its panel for this object.
    /// </summary>
    void ClickSend()
    {
        if (isSend)
        {
            if (isEquip)
            {
                if (Target != null)
                {
                    Target.SendMessage(ClickMessage, buttonNum);
                }
            }
            else
            {        
                if (isPortable)
                {
                    if (mPortableShop != null)
                    { 
                    }
                }
                else
                {

                    if (TransactionTarget != null)
                    {
                        TransactionTarget.SendMessage(ClickMessage, buttonNum);
                    }
                }
            }
        }
        else
        {
            if (gameObject != null)
            {
                if (isEquip)
                {
                    if (Target != null)
                    {
                        Target.showPanel(gameObject);
                    }
                }
                else
                {
                    if (isPortable)
                    {


                    }
                    else
                    {
                        if (TransactionTarget != null)
                        {
                            TransactionTarget.showPanel(gameObject);
                        }
                    }
                }
            }
        }
    }

    void OnDoubleClick()
    {
        doubleClick = true;
    }

    void DoubleClickSend()
	{
        if (!OpenDoubleClick)
        {
            return;
        }
		if(Target!=null)
		{
			Target.DoubleClickMsg(gameObject);
		}
	}
	
	void OnPress(bool isDown){
		// MyTransform is set in Start, so presses before Start are ignored.
		if (MyTransform == null) return;
		if(isDown)
		{
			if(TouchDown == false)
			{
				isClick =true;
				buttonPos = MyTransform.localPosition;
				TouchDown = true;
			}
		}else{
			// Release handling needs a non-empty DargMessage and a DragTarget.
			if (!isDown && DargMessage != string.Empty){
                if (DragTarget == null)
                {
                    return;
                }

				TouchDown = false;
				_time = 0;
				isClick = false;
				isDrags = false;
				// Read before it is reset to true; false means a long-press drag started during
				// this press.
				bool wasDiy =DragTarget.Velvovan_iSDiy;
				if(isEquip){
					MyTransform.localPosition=new Vector3(MyTransform.localPosition.x,MyTransform.localPosition.y,-4);
				}else{
					MyTransform.localPosition=new Vector3(MyTransform.localPosition.x,MyTransform.localPosition.y,-1);
				}

				DragTarget.OnPress(false);
				DragTarget.Velvovan_iSDiy = true;
                if (_UIDragScrollView != null)
                {
                    _UIDragScrollView.enabled = true;
                }
                if (ItemPanel != null)
                {
                    MyTransform.parent = ItemPanel.transform;
                }
				if(gameObject != null && transform != null)
				{
					// The toggle runs the object's OnDisable and OnEnable once after reparenting.
					gameObject.SetActive(false);
					gameObject.SetActive(true);
					if(!wasDiy){
						if(isEquip){						
							// Equip drops report the offset from the press point, e.g. start (10,
							// 20) and end (110, -30) give (100, -50).
							Vector3 posEnd = transform.localPosition - buttonPos;
							float[] msgs = {buttonNum,posEnd.x,posEnd.y,EquipType};						
							if(Target != null)
							{
								Target.DragHandler(msgs,isEnter);
							}
						}else{
							Vector3 posEnd = transform.localPosition;
							float[] msgs = {buttonNum,posEnd.x,posEnd.y,EquipType};
							if(TransactionTarget != null){
								// Transaction drops report the absolute local position together
								// with the slot index ItemPos.
								TransactionTarget.CheckPos(posEnd.x,posEnd.y,buttonNum,ItemPos,gameObject);
							}
						}
					}
				}
			}		
		}			
	}
	
	void OnDrag(Vector2 delta)
	{
		// Moves strictly inside ±2 on both axes are ignored, e.g. (1.5, -1) is ignored, while (3,
		// 0) marks a drag.
		if(delta.x < 2&& delta.x > -2 && delta.y< 2 && delta.y> -2)
		{
			return;
		}
		else
		{
			isDrags = true;
		}
	}
}
