/*
 * Virtual joystick for NGUI touch input. A press moves the whole stick under the finger, and a
 * drag moves the knob Target within radius. While dragging, each frame turns the knob's angle into
 * one of eight directions and posts it as a MOVE message. Release snaps both back and sends
 * direction -1. The rest position is recaptured whenever isAnchorTran is cleared, and while the
 * loading screen shows the collider is off and a release is forced.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;

public class UIJoystick : MonoBehaviour
{

    public Transform Target;

    public float radius; // 移动方向圆半径

    bool isDrag;        //移动判断

    bool isTouch;       //按下判断
    /// <summary>
    /// Cleared from outside to make Update take the current local position as the new rest position
    /// on its next frame.
    /// </summary>
    public bool isAnchorTran;           //当前是否切换了位置
    Transform MyTransform;              //游戏摇杆原始位置
    Vector3 MyPos;
    int angle_Num;
    public UIMsgReceive _UIMsgReceive;
    UnityEngine.Collider mCollider;

    int direction;

    void Awake()
    {
        // Places the stick at local (160,160,0) and records that as the rest position before the
        // first Update runs.
        mCollider = GetComponent<Collider>();
        Vector3 vec = new Vector3(160, 160, 0);
        transform.localPosition = vec;
        MyPos = vec;
    }

    void Update()
    {
        // Runs before the loading check below so MyTransform is already set when OnPress(false)
        // restores it.
        if (!isAnchorTran)
        {
            MyTransform = gameObject.transform;
            MyPos = MyTransform.localPosition;
            isAnchorTran = true;
        }

        if (_UIMsgReceive.GameCameraEffect.showLoading && mCollider.enabled)
        {
            OnPress(false);
            mCollider.enabled = false;
        }
        else if (!_UIMsgReceive.GameCameraEffect.showLoading && !mCollider.enabled)
        {
            mCollider.enabled = true;
        }

        if (isDrag)
        {
            // Angle of the knob offset mirrored through the origin, in degrees times two. With y ≤
            // 0 it falls in 0..360, and y > 0 is remapped below into 360..720. Example: knob up at
            // (0,1) gives atan2(-1,0) = -90, doubled to -180, remapped to 720-180 = 540, direction
            // 0. Knob right at (1,0) gives 180, doubled to 360, direction 2.
            angle_Num = (int)(Mathf.Atan2(0 - Target.localPosition.y, 0 - Target.localPosition.x) * 180 / Mathf.PI) * 2;
            if (Target.localPosition.y > 0)
            {
                angle_Num = 360 - Mathf.Abs(angle_Num) + 360;
            }
            //发消息
            if (angle_Num > 675 || angle_Num <= 45)
            {
                // Each sector is 90 units (45 degrees) wide, numbered clockwise from up: 0 up, 2
                // right, 4 down, 6 left. Sector 6 also wraps over 675..720 and 0..45.
                direction = 6;
                sendMsg();
            }
            else if (angle_Num > 45 && angle_Num <= 135)
            {
                direction = 5;
                sendMsg();
            }
            else if (angle_Num > 135 && angle_Num <= 225)
            {
                direction = 4;
                sendMsg();
            }
            else if (angle_Num > 225 && angle_Num <= 315)
            {
                direction = 3;
                sendMsg();
            }
            else if (angle_Num > 315 && angle_Num <= 405)
            {
                direction = 2;
                sendMsg();
            }
            else if (angle_Num > 405 && angle_Num <= 495)
            {
                direction = 1;
                sendMsg();
            }
            else if (angle_Num > 495 && angle_Num <= 585)
            {
                direction = 0;
                sendMsg();
            }
            else if (angle_Num > 585 && angle_Num <= 675)
            {
                direction = 7;
                sendMsg();
            }
        }
    }

    private void sendMsg()
    {
        // The direction is posted only when a map target exists and is not flagged immovable, so
        // release's -1 is also dropped without a target.
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.mIrremovable == false)
        {
            MsgDispatch.InsertMsg(MsgID.MOVE, direction);
        }
    }

    void OnDrag()
    {
        // Drags that did not start with a press on this joystick are ignored.
        if (!isTouch)
        {
            return;
        }

        isDrag = true;

        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastEventPosition);
        Vector3 _v = ray.origin;
        _v.z = 0;
        Target.position = _v;

        float dis_a = Target.localPosition.magnitude;
        if (dis_a > radius)
        {
            // Keeps the knob on the circle, e.g. radius 50 and offset (60,80) becomes (30,40).
            Target.localPosition = Vector3.ClampMagnitude(Target.localPosition, radius);
        }
        // Stops automatic movement and task flags so manual steering takes over from pathing.
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
        }
        DisplayMap.mIsDoTask = false;
        DisplayMap.mIsDoingTask = false;
        DisplayMap.mIsCrossAuto = false;
        MsgDispatch.SendMsg(MsgID.SHUT_DOWN_MOUSE_UP, (int)7);
        XmlDataParse.JoystickDown = true;
        XmlDataParse.BeginPickUp = false;
    }
    #region 按下位置
    /// <summary>
    /// 改变UI摇杆的位置
    /// </summary>
    /// <param name="isDown"></param>
    void OnPress(bool isDown)
    {
        DownController.Instance.ShowButtons(false);
        // On release the knob and stick return to rest. Direction -1 goes out both as MOVE and as
        // MOVE_LAST_DIRECTION.
        if (isDown == false)
        {
            isTouch = false;
            direction = -1;
            sendMsg();
            XmlDataParse.JoystickDown = false;
            isDrag = false;
            Target.localPosition = Vector3.zero;

            MyTransform.localPosition = MyPos;

            MsgDispatch.SendMsg(MsgID.MOVE_LAST_DIRECTION, direction);
        }
        else
        {
            isTouch = true;
            DisplayMap.mIsOutHookPoint = false;
            if (DisplayMap.mTarget != null)
            {
                DisplayMap.mTarget.StopMove();
            }
            DisplayMap.mIsDoingTask = false;
            DisplayMap.mIsCrossAuto = false;
            MsgDispatch.SendMsg(MsgID.SHUT_DOWN_MOUSE_UP, (int)7);
            XmlDataParse.JoystickDown = true;
            XmlDataParse.BeginPickUp = false;
            // Moves the whole stick under the finger; release puts it back at MyPos.
            location();
        }
    }

    private void location()
    {
        Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.lastEventPosition);
        Vector3 _v = ray.origin;
        _v.z = 0;
        MyTransform.position = _v;
    }
    #endregion
}
