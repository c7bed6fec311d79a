/*
 * Plain data for one guild member row, filled by the constructor and read by the two sort
 * comparers. Timestamp is not set by the constructor and stays 0 until assigned.
 */
using UnityEngine;

public class MemberType
{
	public string Name;
    public int Level ;
    public int Gongxian ;
    public int Zhiwei ;
    public string Zuijin;
    public int RebornLevel;
    public int Online;
    public int Job;
    public int Power;

    public int Timestamp;
    public MemberType(string name, int level, int gongxian, int zhiwei, string zuijin, int rebornlevel, int online , int job, int power)
    {
        Name = name;
        Level = level;
        Gongxian = gongxian;
        Zhiwei = zhiwei;
        Zuijin = zuijin;
        RebornLevel = rebornlevel;
        Online = online;
        Job = job;
        Power = power;
    }
}
