/// <summary>The boss points' quick-item lua window id (of the 16406 message; numbered past the known ones).</summary>
public class InterfaceMgr
{
    public enum WNDID
    {
        /// <summary>
        /// Must match the window id the server sends for this window.
        /// </summary>
        WND_ID_QUICK_ITEM = 18107,
    }
}
