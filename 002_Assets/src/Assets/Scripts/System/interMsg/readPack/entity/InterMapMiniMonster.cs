namespace InterMsg
{
    /// <summary>
    /// A monster shown on the minimap.
    /// </summary>
    public class InterMapMiniMonster
    {
        /// <summary>
        /// The names stay null until set; a null alias is not replaced here.
        /// </summary>
        public string mAliasName;
        public string mMapID;
        public string mMonsterName;
        public int mX;
        public int mY;
    }
}
