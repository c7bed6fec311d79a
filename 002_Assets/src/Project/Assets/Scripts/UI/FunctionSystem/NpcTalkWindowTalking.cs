/// <summary>The refining window's talk ids.</summary>
public enum NpcTalkWindowTalking
{
    ResultFrom_Cs = 1,
    PreviewParam_Cs = 2,
    ComPosition_Cs = 3,
}
