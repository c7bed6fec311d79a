/*
 * Registers a fixed daily set of local notifications through SDKApi when the component starts,
 * each at an hour and minute with the product name as the title. On pause, the pause state is
 * passed to SDKApi.setNotifyEnabled. On pause or quit, one-time notifications are cleared when
 * Global.eightDiagramsLeftMin is positive. Two static helpers call static methods on the Java
 * support class through AndroidJavaClass: one ignores the result and one returns it typed as T.
 */
using UnityEngine;

public class AndroidNotification : MonoBehaviour {

    string mGame;
    const string SUPPORT_CLASS = "com.brivania.library.SupportClass";
    // Use this for initialization
    void Start()
    {
        // The title is read once here, so every notification registered below shares the same
        // product name.
        mGame = Application.productName;
        SendInit(0, 00, mGame, "新的一天到来，今天请继续努力哦！");
        SendInit(9, 55, mGame, "洪荒炼狱即将开启，群魔即将降临，英雄速来除魔夺宝！");
        SendInit(10, 55, mGame, "藏宝兽携带大量金银财宝下凡了，还等什么？暴富就在今天！");
        SendInit(11, 25, mGame, "深渊巨兽降临深渊洞窟，英雄速来除魔夺宝！ ");
        SendInit(12, 35, mGame, "武林争霸即将开始，快来争夺武林盟主，受万人膜拜吧！");
        SendInit(13, 55, mGame, "洪荒炼狱即将开启，群魔即将降临，英雄速来除魔夺宝！");
        SendInit(14, 55, mGame, "藏宝兽携带大量金银财宝下凡了，还等什么？暴富就在今天！");
        SendInit(15, 55, mGame, "沙场争霸即将开启，抢夺大旗，激情PK，问天下谁与争锋！");
        SendInit(16, 55, mGame, "怪物攻城即将开始，魔王重返炙炎赤地城。英雄速来讨伐邪魔，还有稀有道具等你来拿！");
        SendInit(17, 25, mGame, "深渊巨兽降临深渊洞窟，英雄速来除魔夺宝！");
        SendInit(18, 55, mGame, "夺宝奇兵即将开启，抢夺宝箱，激情PK，你还在等什么？");
        SendInit(19, 20, mGame, "万魔之首鹰神携带大量珍稀羽毛、高转装备降临幻影神殿，英雄还不快快上线。");
        SendInit(19, 55, mGame, "皇城争霸即将开启，快来和兄弟们一起争夺皇城，坐拥天下！");
        SendInit(21, 15, mGame, "夜战无双城，激情再现，精彩不容错过。");
        SendInit(21, 55, mGame, "洪荒炼狱即将开启，群魔即将降临，英雄速来除魔夺宝！"); 
    }
	
    void SendInit(int hour, int minute, string title, string message)
    {
        SDKApi.addNotifyAt(hour, minute, title, message);
    }
    void OnApplicationPause(bool pauseStatus)
    {
        // Notifications are enabled while the app is paused and disabled again on resume, because
        // the pause state itself is passed.
        SDKApi.setNotifyEnabled(pauseStatus);
        // Clearing happens only on the pause transition, never on resume, and only while the
        // counter is above zero.
        if ((Global.eightDiagramsLeftMin > 0) && pauseStatus)
        {
            SDKApi.clearOnceTimeNotify();
        }
    }

    void OnApplicationQuit()
    {
        Debug.Log("leftmin:" + Global.eightDiagramsLeftMin);
        if (Global.eightDiagramsLeftMin > 0)
        {
            SDKApi.clearOnceTimeNotify();
        }
        
        
    }

    #region AndroidMethod
    public static void U3D_SendToLibrary(string method, params object[] args)
    {
        // Each call builds a new wrapper around the Java class, and the using block releases it as
        // soon as the call returns.
        using (AndroidJavaClass jc = new AndroidJavaClass(SUPPORT_CLASS))
        {
            jc.CallStatic(method, args);
        }
    }

    public static T U3D_GetFromLibrary<T>(string method, params object[] args)
    {
        using (AndroidJavaClass jc = new AndroidJavaClass(SUPPORT_CLASS))
        {
            // Returning from inside the using block still disposes the wrapper after the typed
            // result has been read.
            return jc.CallStatic<T>(method, args);
        }
    }
    #endregion
}
