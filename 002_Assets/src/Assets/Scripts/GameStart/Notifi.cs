namespace ZalvaNo
{
    /// <summary>
    /// The game's own notices.
    /// </summary>
    public class Notifi
    {
        /// <summary>Back to the login (the UI hub's LocalMsgType.BACKLOGIN; the value: whether to sign in again).</summary>
        public const int BackToLogin = LocalMsgType.BACKLOGIN;
        /// <summary>The new map of a map change is in: the camera effect ends its loading screen (MainCommand.CG_MAPLOADED).</summary>
        public const int ChangeMapOKFocus = MainCommand.CG_MAPLOADED;
        public const int GroupIdExist = 20062;
        public const int Ping = 20063;
        public const int ShowMiddleMessageBox = 20064;
        public const int UpdatePlayerOfGroup = 20065;
        /// <summary>A map's data is loaded (the value: the InterSource.DisplayMapData).</summary>
        public const int Map_RequestMapData_OK = 20066;
    }
}
