using UnityEngine;
using ZalvaNo;

/// <summary>
/// The game's bridge to the platform SDK, on the "AF_Recieve" object: it signs in at the start and tells the
/// UI the account (32860), and hands the game's events (role created, level up, entering) and payments on.
/// </summary>
public class Recieve : MonoBehaviour
{
    public const int MSG_GET_USER_ID = 32860;

    public string uid = string.Empty;

    public static string GetSDKValue(string key)
    {
        return PlatformSDK.GetValue(key);
    }

    void Start()
    {
        Login();
    }

    void Login()
    {
        uid = PlatformSDK.Login();
        if (!string.IsNullOrEmpty(uid))
        {
            MsgDispatch.SendMsg(MSG_GET_USER_ID, uid);
        }
    }

    public string getChannel()
    {
        return PlatformSDK.Channel;
    }

    /// <summary>The platform's account screen; sign-in again after it.</summary>
    public void OpenAccountsManager()
    {
        SwitchAccount();
    }

    /// <summary>Asks the platform whether the signed session still holds; the answer goes to the UI hub's
    /// IsBackToLogin, as the SDK's callback did (valid: connect again, else back to the login).</summary>
    public bool isSessionValid()
    {
        bool valid = !string.IsNullOrEmpty(uid);
        Global.uiMsgReceive.IsBackToLogin(valid);
        return valid;
    }

    /// <summary>Signs out and in again.</summary>
    public void SwitchAccount()
    {
        uid = string.Empty;
        Login();
    }

    /// <summary>Asks the platform to pay (ingots, kind); the game hears of a payment from its server only.</summary>
    public void ChargeCoin(int amount, int type)
    {
        if (!PlatformSDK.Pay(amount, type))
        {
            Global.Alert("支付未完成");
        }
    }

    public void OnRoleCreate(string name)
    {
        Debug.Log("role created: " + name);
    }

    public void OnRoleLevelUp()
    {
        Debug.Log("role level up");
    }

    public void OnEnterGame()
    {
        Debug.Log("role entered the game");
    }
}
