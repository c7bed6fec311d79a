namespace InterMsg
{
    /// <summary>
    /// An NPC shown on the minimap.
    /// </summary>
    public class InterMapMiniNpc
    {
        /// <summary>
        /// Strings stay null until set; nothing here falls back between the names.
        /// </summary>
        public string mAliasName;
        public string mMapID;
        public string mNpcName;
        public int mX;
        public int mY;
    }
}
