using UnityEngine;

/// <summary>
/// The game's calls into the device library (the Android side of the client).
/// </summary>
public class SDKApi
{
    private const string LibraryClass = "com.af.sdk.AFLibrary";

    /// <summary>The client's version, as the device library reports it.</summary>
    public static string getVersion()
    {
        return U3D_GetFromLibrary<string>("getVersion") ?? string.Empty;
    }

    public static int getBatteryPercent()
    {
        return U3D_GetFromLibrary<int>("getBatteryPercent");
    }

    /// <summary>A daily notice at a time of day, shown by the device.</summary>
    public static void addNotifyAt(int hour, int minute, string title, string message)
    {
        U3D_CallLibrary("addNotifyAt", hour, minute, title, message);
    }

    public static void setNotifyEnabled(bool enabled)
    {
        U3D_CallLibrary("setNotifyEnabled", enabled);
    }

    public static void clearOnceTimeNotify()
    {
        U3D_CallLibrary("clearOnceTimeNotify");
    }

    static void U3D_CallLibrary(string method, params object[] args)
    {
        using (AndroidJavaClass library = new AndroidJavaClass(LibraryClass))
        {
            library.CallStatic(method, args);
        }
    }

    public static T U3D_GetFromLibrary<T>(string method)
    {
        using (AndroidJavaClass library = new AndroidJavaClass(LibraryClass))
        {
            return library.CallStatic<T>(method);
        }
    }
}
