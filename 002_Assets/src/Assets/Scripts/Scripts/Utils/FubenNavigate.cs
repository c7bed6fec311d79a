/*
 * Tracks whether fuben navigation is on; NeedNavigate enables it, clears movingToDes and sets the
 * shared instance's navigateIndex to 0–4.
 */
using UnityEngine;

public class FubenNavigate
{
	public int navigateIndex;

	public bool isInFuben;

	public bool movingToDes;

	public Vector2 desPos = Vector2.zero;

	public void NeedNavigate()
	{
		isInFuben = true;
		movingToDes = false;

		HookController.fubenNavigate.navigateIndex = Random.Range(0, 100) % 5;
	}

	public void NoNavigate()
	{
		isInFuben = false;
	}
}
