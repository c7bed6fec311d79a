/*
 * Holds one guild's data as plain public fields with no behaviour: money, level, power, donations,
 * member counts and limit, master, name, description and notice, plus four dictionaries for
 * members, entering members, enemies and friends.
 */
using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// A guild: the list entry, and my guild's info, members, enemies and friends.
    /// </summary>
    public class InterGuild
    {
        public uint guild_set;
        public long guildLvUpMomey;
        public long guildMomey;
        public int IsKingGuild;
        public string mDesp;
        public int mDonation;
        public int Member_Max;
        /// <summary>
        /// The four dictionaries start empty, not null, and take object keys and values, so readers
        /// cast whatever they take out.
        /// </summary>
        public Dictionary<object, object> mEnemys = new Dictionary<object, object>();
        public Dictionary<object, object> mEnteringMembers = new Dictionary<object, object>();
        public Dictionary<object, object> mFriends = new Dictionary<object, object>();
        public int mGuildPower;
        public int mLevel;
        public int mMasterLevel;
        public string mMasterName;
        public int mMemberNumber;
        public int mMydonation;
        public string mName;
        public int mNextLevelDonation;
        public string mNotice;
        public Dictionary<object, object> mRealMembers = new Dictionary<object, object>();
    }
}
