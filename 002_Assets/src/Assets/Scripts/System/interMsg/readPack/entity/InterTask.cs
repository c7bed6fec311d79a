/*
 * Holds one task as public fields with no behaviour; mDesp, mName and mShortDesp start null, and
 * every int field starts at 0.
 */
namespace InterMsg
{
    /// <summary>
    /// A task (quest) of the character.
    /// </summary>
    public class InterTask
    {
        public string mDesp;
        public int mDespState;
        public int mFlags;
        public string mName;
        public int mParam_1;
        public int mParam_2;
        public int mParam_3;
        public int mParam_4;
        public string mShortDesp;
        public int mState;
        public int mTaskID;
    }
}
