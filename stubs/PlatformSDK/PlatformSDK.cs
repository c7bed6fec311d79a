// Stand-in for the platform SDK (the device's sign-in and payment service) that Recieve bridges to.
// No platform here: sign-in reports the account of a setting, and a payment never reports paid.
using System.Collections.Generic;

public static class PlatformSDK
{
    /// <summary>The account that sign-in reports (the start sets it from --account).</summary>
    public static string Account = "player";
    public static string Channel = string.Empty;
    public static Dictionary<string, string> Values = new Dictionary<string, string>();

    public static string Login()
    {
        return Account;
    }

    public static string GetValue(string key)
    {
        string value;
        return Values.TryGetValue(key, out value) ? value : string.Empty;
    }

    /// <summary>Asks for a payment; no payment service here, so never paid.</summary>
    public static bool Pay(int amount, int type)
    {
        return false;
    }
}
