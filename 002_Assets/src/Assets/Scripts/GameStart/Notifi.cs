namespace ZalvaNo
{
    /// <summary>
    /// The game's own notices.
    /// </summary>
    public class Notifi
    {
        public const int BackToLogin = 20033;
        public const int ChangeMapOKFocus = 20034;
        public const int GroupIdExist = 20035;
        public const int Ping = 20036;
        public const int ShowMiddleMessageBox = 20037;
        public const int UpdatePlayerOfGroup = 20038;
        /// <summary>A map's data is loaded (the value: the InterSource.DisplayMapData).</summary>
        public const int Map_RequestMapData_OK = 20039;
    }
}
