/*
 * Shows tower floor progress and a countdown in the dungeon side panel. SetData and SetCountDown
 * are fed by the panel's message handler, Update counts down and requests a time-up when the time
 * runs out during a fight, and the leave button asks for confirmation before requesting to leave.
 */
using UnityEngine;
using System.Text;

public class FBTask_TowerPanel : MonoBehaviour {
    public UILabel m_lbl_title;
    public UILabel m_lbl_content;
    public UILabel m_lbl_time;
    public UIEventTrigger m_btn_leave;
    private float m_time;
    void Awake() {
        m_btn_leave.onClick.Add( new EventDelegate( OnLeaveClick ) );
        m_btn_leave.onPress.Add( new EventDelegate( Global.OpenCloseSound ) );
    }
    void Update() {
        // Once m_time reaches zero or below this block stops running, so each SetCountDown leads
        // to at most one Req_TimeUp.
        if ( m_time > 0 ) {
            m_time -= Time.deltaTime * Time.timeScale;
            SetTimeLabel( (int)m_time );
            if ( m_time <= 0 && TowerSystem.Fighting ) {// 倒计时到了 并且在副本中
                TowerSystem.Req_TimeUp();
            }
        }
    }
    public void SetData( int layer, int killBoss, int boss, int killMonster, int monster ) {
        m_lbl_title.text = string.Format( "通天塔第{0}层", layer );
        StringBuilder result = new StringBuilder();
        string color = "ffffff";
        // A line is added only when its total is above zero; the count turns green once it reaches
        // the total and is red otherwise.
        if ( boss > 0 ) {
            color = killBoss >= boss ? "00ff00" : "ff0000";
            result.AppendFormat( "击败BOSS（[{0}]{1}[-]/{2}）\n", color, killBoss, boss );
        }
        if ( monster > 0 ) {
            color = killMonster >= monster ? "00ff00" : "ff0000"; 
            result.AppendFormat( "击败小怪（[{0}]{1}[-]/{2}）", color, killMonster, monster );
        }
        m_lbl_content.text = result.ToString();
    }
    public void SetCountDown( float time ) {
        m_time = time;
    }
    public void Clear() {
        m_time = 0;
        SetTimeLabel( 0 );
        gameObject.SetActive( false );
    }
    private void SetTimeLabel( int time ) {
        m_lbl_time.text = GetTimeStr( time );
    }
    private void OnLeaveClick() {
        ConfirmWindowParam okCancelParam = new ConfirmWindowParam() { };
        okCancelParam.text = "是否退出副本？";
        // On confirmation, movement is stopped and the auto-task and auto-fight state is reset
        // before the leave request is sent.
        okCancelParam.clickbutton = delegate ( bool ok ) {
            if ( ok ) {
                if ( DisplayMap.mTarget != null ) {
                    DisplayMap.mTarget.StopMove();
                }
                DisplayMap.mIsDoTask = false;
                DisplayMap.mIsDoingTask = false;
                DisplayMap.mIsCrossAuto = false;
                DisplayMap.mAutoFightState = 0;

                TowerSystem.Req_Leave();
            }
        };
        ZalvaNo.MsgDispatch.SendMsg( 32879, okCancelParam, false );
    }
    private string GetTimeStr( int sec ) {
        // 3725 gives 1:02:05 with an unpadded hour, while 65 gives 01:05.
        int second = sec % 60;
        int minute = ( sec / 60 ) % 60;
        int hour = sec / 3600;
        if ( hour > 0 ) {
            return string.Format("{0}:{1}:{2}",hour.ToString(),minute.ToString("0#"),second.ToString("0#") );
        } else {
            return string.Format( "{0}:{1}", minute.ToString( "0#" ), second.ToString( "0#" ) );
        }
    }
}
