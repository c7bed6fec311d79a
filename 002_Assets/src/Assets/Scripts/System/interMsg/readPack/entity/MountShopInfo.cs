using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// A page of the mount shop.
    /// </summary>
    public class MountShopInfo
    {
        public List<MountShopGood> goodList = new List<MountShopGood>();
        public int mPage;
        /// <summary>
        /// size is set apart from goodList and need not equal its Count.
        /// </summary>
        public int size;
    }
}
