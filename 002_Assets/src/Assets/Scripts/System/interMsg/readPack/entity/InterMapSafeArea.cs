namespace InterMsg
{
    /// <summary>
    /// A safe area of a map.
    /// </summary>
    public class InterMapSafeArea
    {
        /// <summary>
        /// mMapID stays null until set; the ints start at zero.
        /// </summary>
        public string mMapID;
        public int mSize;
        public int mX;
        public int mY;
    }
}
