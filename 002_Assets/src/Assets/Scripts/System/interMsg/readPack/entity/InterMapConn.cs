namespace InterMsg
{
    /// <summary>
    /// A map connection (a gate to another map).
    /// </summary>
    public class InterMapConn
    {
        /// <summary>
        /// String ids and names stay null until set; ints start at zero.
        /// </summary>
        public string mDesMapID;
        public string mDesMapName;
        public int mDesX;
        public int mDesY;
        public int mFromX;
        public int mFromY;
        public string mMapID;
        public int mSize;
    }
}
