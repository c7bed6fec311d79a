/*
 * Shows a completed-achievement card: SetData names the icon sprite after the numeric id (12
 * becomes "12"), writes a fixed heading and the given content. OpenAchieve forwards to
 * DownController.Instance.OnChengJiu.
 */
using UnityEngine;

public class NewFunctionNotice : MonoBehaviour {

    public const int ICON_WIDTH = 70;
    public const int ICON_HEIGHT = 70;

    //unlock
    public GameObject NoticeObj;
    //achieve
    public GameObject AchieveObj;
    //奖励
    public Transform ItemTran;

    //成就名字
    public UILabel Label1;
    //成就详细信息
    public UILabel Label2;

    // 对应数据配置表的id
    public UISprite icon;

    void Awake()
    { 
        
    }

    void OnDestroy()
    {
        
    }



    //设置成就信息
    public void SetData(int iconId, string content)
    {
        //图片id
        icon.spriteName = iconId.ToString();
        //成就名字
        Label1.text = "完成成就";
        //成就详细信息
        Label2.text = content;

       
    }

    //打开成就界面
    void OpenAchieve()
    {
        DownController.Instance.OnChengJiu();
    }
}
