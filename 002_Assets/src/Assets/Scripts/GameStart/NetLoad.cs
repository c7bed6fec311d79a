using ZalvaNo;

/// <summary>
/// The downloads of the game's assets from the asset server (InterSource.StaticData.MAINURL), through the Loader:
/// a path that is already a URL or a file is taken as it is.
/// </summary>
public class NetLoad
{
    public const int CATEGORY = 2;

    public static string GetUrl(string path)
    {
        if (path.Contains("://") || System.IO.Path.IsPathRooted(path) || string.IsNullOrEmpty(InterSource.StaticData.MAINURL))
        {
            return path;
        }
        return InterSource.StaticData.MAINURL.TrimEnd('/') + "/" + path.TrimStart('/');
    }

    object Load(string path, WWWEnum type, LoadCallback callback, object param, bool saveFile)
    {
        LoadInfo info = new LoadInfo(GetUrl(path), type, CATEGORY);
        info.Callback = callback;
        info.Param = param;
        info.IsSaveFile = saveFile;
        return Loader.Instance.Load(info);
    }

    /// <summary>Bytes (an icon, a data file); saveFile keeps a copy in the save folder.</summary>
    public object LoadData(string path, LoadCallback callback, object param = null, bool saveFile = false)
    {
        return Load(path, WWWEnum.BYTES, callback, param, saveFile);
    }

    public void LoadText(string path, LoadCallback callback, object param = null, bool saveFile = false)
    {
        Load(path, WWWEnum.TEXT, callback, param, saveFile);
    }

    /// <summary>An asset bundle's main asset (a panel's prefab).</summary>
    public void LoadResource(string path, LoadCallback callback, object param = null, bool saveFile = false)
    {
        Load(path, WWWEnum.MAIN_ASSET, callback, param, saveFile);
    }

    public void LoadNetResource(string path, LoadCallback callback, object param = null, bool saveFile = false)
    {
        Load(path, WWWEnum.MAIN_ASSET, callback, param, saveFile);
    }
}
