using UnityEngine;


public class AutoFightState
{
	public const int AUTO_NONE = 0;

	public const int AUTO_HOOKING = 1;

	public const int AUTO_FIGHTING = 2;
}

class CDObject
{
	public float cd { get; set; }
	public CDObject(float cd = 0)
	{
		this.cd = cd;
	}

	public float Subtract(float time)
	{
		cd = cd - time >= 0 ? cd - time : 0;
		return cd;
	}
}
