/*
 * Drives one button in a menu. Setting Item fills the label and tip count and then refreshes both
 * the lock state and the red point. While enabled, the button also listens for red-point and
 * function-state messages and refreshes when either arrives. When the item's function is locked,
 * the button is greyed out, shows its unlock level under the name, and hides its highlight,
 * pull-down icon and count. A press is forwarded to the controller only when the function is
 * active.
 */
using UnityEngine;
using ZalvaNo;

public class MenuInfo : MonoBehaviour
{
    public UILabel nameLabel;
    public UISprite sprite;          // 菜单背景
    public GameObject pullDown;       // 菜单下拉图标
    public UILabel tipCount;         // 菜单提示数量
    public GameObject singleRedPoint;    // 子菜单提示点标记
    public GameObject seletLight;     // 选中光效

    [HideInInspector]
    public bool ShowSelectEffect = true;

    private AfMenuItem item;          // 数据项
    public AfMenuItem Item
    {
        get { return item; }
        set
        {
            // Every assignment refreshes the whole button, even when the same item is set again.
            item = value;
            SetQuality();
        }
    }

    private AfMenuController controller;       // 菜单控制
    public AfMenuController Controller
    {
        private get { return controller; }
        set { controller = value; }
    }

    void OnEnable()
    {
        MsgDispatch.AddListener((int)GameMsg.MSG_UPDATE_REDPOINT, OnUpdateRedPointTip);
        MsgDispatch.AddListener((int)GameMsg.MSG_REFRESH_FUN_STATE, OnFunctionState);
    }

    void Start()
    {
		int width = this.GetComponent<UISprite>().width;
		// The red point is placed to suit the two button widths, 144 and 122; other widths leave
		// its position unchanged.
		if (width == 144)
		{
			singleRedPoint.transform.localPosition = new Vector3(65f,21.5f,0);
		}
		else if (width == 122)
		{
			singleRedPoint.transform.localPosition = new Vector3(54.2f,21.7f,0);
		}
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)GameMsg.MSG_UPDATE_REDPOINT, OnUpdateRedPointTip);
        MsgDispatch.RemoveListener((int)GameMsg.MSG_REFRESH_FUN_STATE, OnFunctionState);
    }


    void OnUpdateRedPointTip(object param = null)
    {
        // The red point is keyed by the text on the label, so it follows the display name when one
        // is set.
        bool value = Global.uiMsgReceive.mNoticeSystem.GetStatusByName(nameLabel.text) > 0;
        singleRedPoint.SetActive(value);
        // For this one label, a visible red point also asks the client to refresh the member list
        // of the player's guild.
        if (value && nameLabel.text.Equals("申请列表"))
        {

            Global.mInterClient.ListGuildMember(Global.mInterClient.mMainCharacter.mGuildName, 100);
        }
    }

    UILabel tip;

    void OnFunctionState(object param = null)
    {
        // A locked function moves the name up 4 units to make room for the unlock-level tip 17
        // units below the centre.
        if (!Global.CheckFunActive(item.Name))
        {
            nameLabel.color = new Color(0.748f, 0.704f, 0.657f);
			nameLabel.transform.localPosition=new Vector3(0f,4f,0f);
            // The tip is made once by cloning the name label and then reused; it is restyled and
            // moved under the same parent each time.
            if (tip == null)
            {
                tip = GameObject.Instantiate(nameLabel) as UILabel;
            }
            tip.gameObject.SetActive(true);
            tip.bitmapFont = Global.mFont14;
            tip.transform.parent = nameLabel.transform.parent;
            tip.pivot = UIWidget.Pivot.Center;
            tip.transform.localPosition = new Vector3(0, -17, 0);
            tip.transform.localScale = Vector3.one;
            tip.fontSize = 15;
            tip.color = new Color(0.748f, 0.704f, 0.657f);
            InterMsg.Level l = FunctionManager.Instance.GetOpenLevel(item.Name);
            tip.text = l + "开启";
            sprite.spriteName = "button off";
            seletLight.SetActive(false);
            pullDown.SetActive(false);
            tipCount.gameObject.SetActive(false);

        }
        else 
        {
            // An active function restores the normal colour and centres the name, and hides the
            // tip if one was made.
            nameLabel.color = new Color(1f, 0.941f, 0.791f);
			nameLabel.transform.localPosition=Vector3.zero;
            if (tip != null)
            {
                tip.gameObject.SetActive(false);
            }
        }
    }

    public void RefreshCount()
    {

    }

    void SetQuality()
    {
        // The display name takes priority and the internal name is the fallback.
        if (!string.IsNullOrEmpty(item.DisplayName))
        {
            nameLabel.text = item.DisplayName;
        }
        else
        {
            nameLabel.text = item.Name;
        }
        // A positive tip count shows both the count and the pull-down icon; zero or less hides
        // both.
        if (item.TipCount > 0)
        {
            tipCount.text = item.TipCount.ToString();
            tipCount.gameObject.SetActive(true);
            pullDown.SetActive(true);
        }
        else
        {
            tipCount.gameObject.SetActive(false);
            pullDown.SetActive(false);
        }
        // These run last so a locked function can still hide the count and icon just shown.
        OnFunctionState();
        OnUpdateRedPointTip();
    }

    public void ShowSub()
    {
        // The second argument to CheckFunActive differs from the lock check in OnFunctionState;
        // only when the check passes is the controller told about the click.
        if (Global.CheckFunActive(item.Name, true))
		{
			controller.ClickHandler(item, gameObject);
		}
    }

    public void ButtonSelect(int type)
    {   
        // Types 1 and 3 get the highlighted sprite without the glow; any other type also shows the
        // glow when ShowSelectEffect is on.
        if (type == 1 || type == 3)
        {
            sprite.spriteName = "button on";
        }
        else
        {
            sprite.spriteName = "button on";       
            if (ShowSelectEffect) seletLight.SetActive(true);
        }
    }

    public void ButtonUnselect()
    {
        sprite.spriteName = "button off";
        seletLight.SetActive(false);
        HidePullDown();
    }

    public void ShowPullDown()
    {
        pullDown.SetActive(true);
    }

    public void HidePullDown()
    {
        pullDown.SetActive(false);
    }


}
