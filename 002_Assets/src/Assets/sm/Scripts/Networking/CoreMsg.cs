/// <summary>
/// Ids InterClient dispatches, by the part they come from: the number a listener names;
/// the others are 17701 on.
/// </summary>
public class CoreMsg
{
    public class InterClient
    {
        public const int UpdateGhost = 16215;
        public const int MountShopShow = 16379;
        public const int ChangeNPCName = 17701;
        public const int MountLevelChange = 17702;
        public const int MountShift = 17703;
        public const int OtherSkillTipShow = 17704;
        public const int RidingWindowShow = 17705;
    }

    public class InterSkill
    {
        public const int UpdateNodeUpdateData = 17711;
    }
}
