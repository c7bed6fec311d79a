using UnityEngine;

/// <summary>
/// The game's calls into the device library (the Android side of the client).
/// </summary>
public class SDKApi
{
    private const string LibraryClass = "com.af.sdk.AFLibrary";

    public static T U3D_GetFromLibrary<T>(string method)
    {
        using (AndroidJavaClass library = new AndroidJavaClass(LibraryClass))
        {
            return library.CallStatic<T>(method);
        }
    }
}
