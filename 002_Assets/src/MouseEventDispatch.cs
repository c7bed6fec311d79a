/*
 * Each frame, polls the left, right and middle mouse buttons through Unity's Input and sends one
 * Mouse_Click message per detected state. The message carries a code whose tens digit picks the
 * button (1 left, 2 right, 3 middle) and whose units digit picks down (0), up (1) or held (2).
 */
using UnityEngine;
using ZalvaNo;



public class MouseEventDispatch : MonoBehaviour {
	public const int TYPE_LEFT_DOWN = 10;
	public const int TYPE_LEFT_UP = 11;
	public const int TYPE_LEFT_PRESS = 12;
	public const int TYPE_RIGHT_DOWN = 20;
	public const int TYPE_RIGHT_UP = 21;
	public const int TYPE_RIGHT_PRESS = 22;
	public const int TYPE_MIDDLE_DOWN = 30;
	public const int TYPE_MIDDLE_UP = 31;
	public const int TYPE_MIDDLE_PRESS = 32;

	/// <summary>
	/// Runs once per frame. On the frame a button goes down, both its DOWN and PRESS codes are
	/// sent, DOWN first.
	/// </summary>
	void Update() {
		InspectLeftKey();
		InspectRightKey();
		InspectMiddleKey();
	}

	void InspectLeftKey() {
		if (Input.GetMouseButtonDown(0)) {
			SendMouseButtonEvent(TYPE_LEFT_DOWN);
		}
		if (Input.GetMouseButtonUp(0)) {
			SendMouseButtonEvent(TYPE_LEFT_UP);
		}
		if (Input.GetMouseButton(0)) {
			SendMouseButtonEvent(TYPE_LEFT_PRESS);
		}
	}

	void InspectRightKey() {
		if (Input.GetMouseButtonDown(1)) {
			SendMouseButtonEvent(TYPE_RIGHT_DOWN);
		}
		if (Input.GetMouseButtonUp(1)) {
			SendMouseButtonEvent(TYPE_RIGHT_UP);
		}
		if (Input.GetMouseButton(1)) {
			SendMouseButtonEvent(TYPE_RIGHT_PRESS);
		}
	}

	void InspectMiddleKey() {
		if (Input.GetMouseButtonDown(2)) {
			SendMouseButtonEvent(TYPE_MIDDLE_DOWN);
		}
		if (Input.GetMouseButtonUp(2)) {
			SendMouseButtonEvent(TYPE_MIDDLE_UP);
		}
		if (Input.GetMouseButton(2)) {
			SendMouseButtonEvent(TYPE_MIDDLE_PRESS);
		}
	}

	void SendMouseButtonEvent(int type) {
		MsgDispatch.SendMsg((int)LocalMsgType.Mouse_Click, type);
	}
}
