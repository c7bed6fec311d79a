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

    public static T U3D_GetFromLibrary<T>(string method)
    {
        using (AndroidJavaClass library = new AndroidJavaClass(LibraryClass))
        {
            return library.CallStatic<T>(method);
        }
    }
}
