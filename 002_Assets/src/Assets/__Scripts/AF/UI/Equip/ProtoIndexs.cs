/// <summary>The "Common" lua system's message ids.</summary>
public enum ProtoIndexs
{
    C_S_Common_Fly = 1,
}
