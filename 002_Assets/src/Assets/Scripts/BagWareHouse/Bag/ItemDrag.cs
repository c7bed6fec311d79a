/*
 * Records where a mouse press or touch begins when a drag starts. When the drag ends, it compares
 * the end point with that start and sends one message for the horizontal direction and one for the
 * vertical direction, each carrying ObjParam through ZalvaNo.MsgDispatch.
 */
using System;
using UnityEngine;


public class ItemDrag : MonoBehaviour {
	
	public System.Object ObjParam;
	
	
	float StartDragPosX = 0;
	float StartDragPosY = 0;
	
	/// <summary>
	/// With no touches the mouse position is used, and with one touch that touch is used. With
	/// several touches the first one in the Began phase is used, and if none is beginning the
	/// previous start value is kept.
	/// </summary>
	void OnDragStart()
	{
		
		if (Input.touchCount == 0)
		{
			StartDragPosX = Input.mousePosition.x;
			StartDragPosY = Input.mousePosition.y;
		}
		else if (Input.touchCount == 1)
		{
			StartDragPosX = Input.GetTouch(0).position.x;
			StartDragPosY = Input.GetTouch(0).position.y;
		}
		else
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Began)
				{
					StartDragPosX = Input.GetTouch(i).position.x;
					StartDragPosY = Input.GetTouch(i).position.y;
					break;
				}
			}
		}
	}
	
	void OnDragEnd()
	{
		// Stays at (0,0) when several touches are down and none of them is in the Ended phase.
		float EndDragPosX = 0;
		float EndDragPosY = 0;
		
		if (Input.touchCount == 0)
		{
			EndDragPosX = Input.mousePosition.x;
			EndDragPosY = Input.mousePosition.y;
		}
		else if (Input.touchCount == 1)
		{
			EndDragPosX = Input.GetTouch(0).position.x;
			EndDragPosY = Input.GetTouch(0).position.y;
		}
		else
		{
			for (int i = 0; i < Input.touchCount; ++i)
			{
				if (Input.GetTouch(i).phase == TouchPhase.Ended)
				{
					EndDragPosX = Input.GetTouch(i).position.x;
					EndDragPosY = Input.GetTouch(i).position.y;
					break;
				}
			}
		}
		// The axes are checked independently, so a diagonal drag sends two messages and an axis
		// with no movement sends none. Example: start (100,200) and end (150,180) give dx 50 and
		// dy -20, so 33042 is sent and then 33044.
		if (EndDragPosX - this.StartDragPosX > 0f)
		{
			ZalvaNo.MsgDispatch.SendMsg(33042, ObjParam);
		}
		else if (EndDragPosX - this.StartDragPosX < 0f)
		{
			ZalvaNo.MsgDispatch.SendMsg(33041, ObjParam);
		}
		if (EndDragPosY - this.StartDragPosY > 0f)
		{
			ZalvaNo.MsgDispatch.SendMsg(33043, ObjParam);
		}
		else if (EndDragPosY - this.StartDragPosY < 0f)
		{
			ZalvaNo.MsgDispatch.SendMsg(33044, ObjParam);
		}
	}
	
	
}
