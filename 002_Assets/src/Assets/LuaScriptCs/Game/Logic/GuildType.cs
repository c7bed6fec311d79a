/*
 * Plain data for one guild entry, with every field set once by the constructor.
 */
using UnityEngine;

public class GuildType
{
	public string  Name;    
    public int     Level;       
    public int     Fanrong;     
    public int     MaxRenshu;
    public int     Renshu;
    public int     Paiming;
    public string  Mastername;
    public uint    Guildset;

    /// <summary>
    /// Takes renshu before maxrenshu, the reverse of the field order, so callers must pass the
    /// current count first.
    /// </summary>
    public GuildType(string name, int level, int fanrong, int renshu, int maxrenshu, int paiming, string mastername, uint guildset)
    {
		Name       = name;
        Level      = level;
        Fanrong    = fanrong;
        Renshu     = renshu; 
        MaxRenshu  = maxrenshu;
        Paiming    = paiming;
        Mastername = mastername;
        Guildset   = guildset;
    }

    
}
