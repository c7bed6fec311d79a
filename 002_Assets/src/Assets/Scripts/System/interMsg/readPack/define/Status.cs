namespace InterMsg
{
    /// <summary>
    /// The status (buff) ids that the client treats itself; numbered from 9201, past the game's statuses,
    /// until the server's ids are known.
    /// </summary>
    public class Status
    {
        public const int ZHAOHUAN_DAMAGERAISE = 9201;
        public const int DEF_DOWN = 9202;
        public const int HIDE = 9203;
        public const int JIULONGCHUDONG = 9204;
        public const int JIULONGZHAOHUAN_FLYING = 9205;
        public const int SHIHUA = 9206;
        public const int DIZZINESS = 9207;
        public const int LICHUANG_CD = 9208;
        public const int METEOR_CD = 9209;
        public const int PLAYER_NAME_STATE = 9210;
        public const int SHOW_FLAG1 = 9211;
        public const int SHOW_FLAG2 = 9212;
        public const int SHOW_FLAG3 = 9213;
    }

    /// <summary>Where a gain comes from (the "src" of the experience and inner power notices).</summary>
    public enum _E_REASON_TYPE
    {
        REASON_MONSTER = 1,
    }

    /// <summary>The job an item needs (mNeedType): 0 any job, else the job's id.</summary>
    public enum PT_PROFESSION_TYPE
    {
        PRO_TYPE_ALL = 0,
    }

    public class MessageHeadNumber
    {
        /// <summary>The lists of FriendChange: 100 friends, 50 enemies, 20 the blacklist (-1 takes a name off).</summary>
        public enum FRIENDS_DEFINE_TYPE
        {
            FRIENDS_TYPE_BLACKLIST = 20,
            FRIENDS_TYPE_ENEMYLIST = 50,
            FRIENDS_TYPE_FRIENDLIST = 100,
        }
    }
}
