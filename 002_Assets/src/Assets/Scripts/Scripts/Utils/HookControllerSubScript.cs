/*
 * Names the three DisplayMap.mAutoFightState values with aliases, and holds a per-skill cooldown
 * counter that Subtract never lets drop below zero.
 */
using UnityEngine;


public class AutoFightState
{
	public const int AUTO_NONE = 0;

	public const int AUTO_HOOKING = 1;

	public const int AUTO_FIGHTING = 2;

	public const int NONE = AUTO_NONE;

	public const int FIND_TARGET = AUTO_HOOKING;

	public const int FIND_MONSTER = AUTO_FIGHTING;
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
