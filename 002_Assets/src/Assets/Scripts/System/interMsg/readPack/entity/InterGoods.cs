namespace InterMsg
{
    /// <summary>
    /// A good of an NPC or VIP shop.
    /// </summary>
    public class InterGoods
    {
        /// <summary>
        /// Plain fields; nothing here checks a value, and unset ones stay zero.
        /// </summary>
        public int good_id;
        public int limit_param;
        public int limit_type;
        public int need_param;
        public int number;
        public int oldprice;
        public int pos;
        public int price;
        public int price_type;
        public int type_id;
    }
}
