/*
 * Handles chat voice messages through the voice engine. Start creates and configures the engine
 * once, attaches completion handlers and requests a message key, and Update polls the engine every
 * frame. Sending runs record, stop, upload, then speech-to-text; the text message built from the
 * file id, length and transcript goes to the current channel and is echoed locally. Playback runs
 * download, play, then done, reporting play and stop with playingID through MsgDispatch. The
 * isRecording and isUpload flags block overlapping operations, and static timestamps throttle
 * world and other channels.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using ZalvaNo;

using gcloud_voice;
using InterMsg;

public class ChatVoiceSystem : MonoBehaviour
{
    // gcloud voice sdk api related var
    private IGCloudVoice mVoiceEngine = null;
    private string m_recordpath;
    private string m_downloadpath;
    private string m_fileid = string.Empty;

    /// <summary>
    /// Length in seconds of the last recording, taken from Time.time. It is used for the one-second
    /// minimum and truncated into the message text.
    /// </summary>
    private float msgLength = 0f;        // 语言长度
    private float msgTime = 0f;

    /// <summary>
    /// Set in Awake, so the most recently awakened instance is the one exposed.
    /// </summary>
    public static ChatVoiceSystem mInstance { get; private set; }

    private string targetName = null; //私聊对象名称
    private string msgContent = null;// 翻译的语音内容

    private bool isRecording = false;  // 是否正在录制语言
    private bool isUpload = false;  // 是否正在发送信息
    private bool isSpeechToText = false; // 正在转换语音为内容中

    /// <summary>
    /// Passed as the engine's maximum message length and as the upload and download timeout.
    /// </summary>
    private int msgMaxLength = 60000;

    ChatMessage chatMessage;
    /// <summary>
    /// File id being downloaded or played; empty means nothing is playing.
    /// </summary>
    private string playingID = string.Empty;



    void Awake()
    {
        mInstance = this;
    }

    void OnEnable()
    {
    }
    void OnDisable()
    {
        if (null != mVoiceEngine && !string.IsNullOrEmpty(playingID))
        {
            mVoiceEngine.StopPlayFile();
            playingID = string.Empty;
        }
    }
    /// <summary>
    /// One dictionary reused for every voice state message, with its state and id keys overwritten
    /// on each send.
    /// </summary>
    private Dictionary<string, string> param = new Dictionary<string, string>();
    // Use this for initialization
    void Start()
    {
        chatMessage = Global.uiMsgReceive._ChatMessage;
        if(null==mVoiceEngine)
        {
            mVoiceEngine = GCloudVoice.GetEngine();

            // Current Unix time in whole seconds, passed as text with the app info.
            double tim = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds;
            string time = System.Convert.ToInt64(tim).ToString();
            mVoiceEngine.SetAppInfo("YOUR_GCLOUD_APP_ID", "YOUR_GCLOUD_APP_KEY", time);
            mVoiceEngine.Init();
            mVoiceEngine.SetMode(GCloudVoiceMode.Translation);
        }
        
        // Handlers are attached only once.
        if (!bIsStart)
        {
            bIsStart = true;
            // Only a successful key application sets bIsGetAuthKey; failures are logged.
            mVoiceEngine.OnApplyMessageKeyComplete += (code) =>
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_MESSAGE_KEY_APPLIED_SUCC)
                {
                    bIsGetAuthKey = true;
                }
                else
                {
                    AddSysMsg("OnApplyMessageKeyComplete-->" + code + "\t" + code);
                }
            };

            // isUpload clears whatever the result, so recording can start again. On success the
            // uploaded file is transcribed with language 0 and a 6000 timeout.
            mVoiceEngine.OnUploadReccordFileComplete += (code, filepath, fileid) =>
            {
                isUpload = false;
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_UPLOAD_RECORD_DONE)
                {
                    m_fileid = fileid;
                    int ret = mVoiceEngine.SpeechToText(m_fileid, 0, 6000);
                    if (ret != 0)
                    {
                        isSpeechToText = false;
                        AddSysMsg("开始翻译失败--->错误代码：" + ret);
                    }
                    else
                    {
                        isSpeechToText = true;
                    }
                }
                else
                {
                    AddSysMsg("发送失败，请您检查网络是否正常！");
                    Global.Alert("发送失败，请您检查网络是否正常！");
                }
            };



            mVoiceEngine.OnSpeechToText += (code, filepath, content) =>
            {
                isSpeechToText = false;

                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_STT_SUCC)
                {
                    msgContent = content;
                }
                else
                {
                    // A failed transcription still sends the message, with a single space as the
                    // text.
                    msgContent = " ";
                }

                //已完成翻译 发送
                if (!string.IsNullOrEmpty(m_fileid))
                {
                    // Format is marker, file id, whole seconds, then text; for example id abc and
                    // a length of 3.7 give [%99%]abc_3_ followed by the transcript.
                    string msg = "[%99%]" + m_fileid + "_" + ((int)msgLength) + "_" + msgContent;
                    if (Global.currenChatStyle == (int)eChatType.tChannelPrivate)
                    {
                        SendMessageToServer(Global.currenChatStyle, msg, targetName, string.Empty);
                    }
                    else
                    {
                        SendMessageToServer(Global.currenChatStyle, msg, string.Empty, string.Empty);
                    }
                    // Echoes the sent message into the local chat view with the sender's name, VIP
                    // flag and target.
                    Dictionary<object, object> dic = new Dictionary<object, object>();
                    dic["msg"] = msg;
                    dic["name"] = Global.mInterClient.mMainCharacter.mName;
                    dic["vipflag"] = Global.mInterClient.mMainCharacter.mVip;
                    dic["target"] = targetName;
                    chatMessage.FreshRecieveMessage(Global.currenChatStyle, dic);
                    Global.Alert("发送成功！");
                }
                else
                {
                    Global.Alert("发送失败，请您重新发送！");
                }
            };


            // Playback starts only once the download completes; a play state with playingID is
            // reported if it starts.
            mVoiceEngine.OnDownloadRecordFileComplete += (code, filepath, fileid) =>
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_DOWNLOAD_RECORD_DONE)
                {
                    m_downloadpath = filepath;
                    int ret = mVoiceEngine.PlayRecordedFile(m_downloadpath);
                    if (ret == 0)
                    {
                        param["state"] = "play";
                        param["id"] = playingID;
                        MsgDispatch.SendMsg(MsgID.eChangeVoiceState, param);
                    }
                    else
                    {
                        AddSysMsg("播放失败，错误代码：" + ret);
                    }
                }
                else
                {
                    Global.Alert("播放失败，请您检查网络是否正常！");
                    AddSysMsg("播放失败，请您检查网络是否正常！");
                }
            };

            // When playback finishes, a stop state is reported, the id is saved as lastVoiceID and
            // the global playing flag clears.
            mVoiceEngine.OnPlayRecordFilComplete += (code, filepath) =>
            {
                if (code == IGCloudVoice.GCloudVoiceCompleteCode.GV_ON_PLAYFILE_DONE)
                {
                    param["state"] = "stop";
                    param["id"] = playingID;
                    MsgDispatch.SendMsg(MsgID.eChangeVoiceState, param);
                    chatMessage.lastVoiceID = playingID;
                    Global.isVoicePlaying = false;
                }
                else
                {
                    AddSysMsg("播放OnPlayRecordFilComplete错误--->错误代码: " + code);
                }
            };
        }

        if (!bIsGetAuthKey)
        {
            // The key is requested again on each Start until it has been applied successfully.
            mVoiceEngine.ApplyMessageKey(6000);
        }
        if (null != mVoiceEngine)
        {
            int ret = mVoiceEngine.SetMaxMessageLength(msgMaxLength);
        }

        // Fixed file names, so each recording or download overwrites the previous one.
        m_recordpath = Application.persistentDataPath + "/recording.dat";
        m_downloadpath = Application.persistentDataPath + "/download.dat";
    }

    // Update is called once per frame
    void Update()
    {
        if (null != mVoiceEngine)
        {
            // The engine's completion handlers attached in Start are delivered through this poll.
            mVoiceEngine.Poll();
        }
    }

    bool bIsStart = false;
    bool bIsGetAuthKey = false;

    #region public functions
    //开始录制语音
    public void Click_StartRecord(string target = null)
    {
        // The recording animation plays even when the request is then refused.
        ChatVoiceRecordAni.instance.Play();

        if (isUpload)
        {
            Global.Alert("请等待上一条信息发送完毕！");
            return;
        }
        if (isRecording)
        {
            Global.Alert("正在录制语音中！");
            return;
        }

        Debug.Log("开始录制语音-----------------------");
        targetName = target;
        // Any current playback is stopped and reported as stopped before recording starts.
        if(!string.IsNullOrEmpty(playingID))
        {
            Debug.Log("停止前一个播放的语音: " + playingID);
            int stop_ret = mVoiceEngine.StopPlayFile();
            param["state"] = "stop";
            param["id"] = playingID;
            MsgDispatch.SendMsg(MsgID.eChangeVoiceState, param);
            playingID = string.Empty;
        }

        int ret = mVoiceEngine.StartRecording(m_recordpath);
        if (ret == 0)
        {
            isRecording = true;

            msgTime = Time.time;
        }
        else
        {
            AddSysMsg("开始录制语音失败--->错误代码：" + ret);
            isRecording = false;
        }
    }

    //暂停录制语音
    public void Click_PauseRecord()
    {
    }

    // 恢复录制语音
    public void Click_ResumeRecord()
    {
    }

    // 停止录制
    public void Click_StopRecord(bool isSend)
    {
        // The animation stops even when no recording is active.
        ChatVoiceRecordAni.instance.Stop();

        if (!isRecording)
        {
            Debug.LogWarning("没有在录制语音，无须停止");
            return;
        }

        Debug.Log("停止录制");
        isRecording = false;
        int ret = mVoiceEngine.StopRecording();

        // Measured even if stopping failed, from the time set when recording began.
        msgLength = Time.time - msgTime;

        if (ret == 0)
        {
            if (isSend)
            {
                // Recordings under one second are not uploaded; with isSend false the recording is
                // just stopped.
                if (msgLength < 1)
                {
                    Global.Alert("发言时间太短，请重新录制！");
                    return;
                }

                UpLoadVoice();
            }
        }
        else
        {
            Debug.LogError("停止录音失败--->错误代码：" + ret);
        }
    }

    // 上传录制的语音
    private void UpLoadVoice()
    {
        int ret = mVoiceEngine.UploadRecordedFile(m_recordpath, msgMaxLength);
        if (ret == 0)
        {
            // Stays set until the upload completion handler clears it.
            isUpload = true;
        }
        else
        {
            Debug.LogError("上传录音失败--->错误代码：" + ret);
            isUpload = false;
            Global.Alert("发送失败，请您检查网络是否正常，或者稍后再尝试！");
        }
    }


    // 播放下载的录音
    public bool Click_PlayRecordFile(string fileID)
    {
        if (isRecording)
        {
            Debug.Log("录制语音中.......");
            return false;
        }
        // A stop notice is sent only when switching to a different file; replaying the same file
        // skips it.
        if(!string.IsNullOrEmpty(playingID))
        {
            mVoiceEngine.StopPlayFile();

            if (playingID != fileID)
            {
                param["state"] = "stop";
                param["id"] = playingID;
                MsgDispatch.SendMsg(MsgID.eChangeVoiceState, param);
            }
            playingID = string.Empty;
        }
        playingID = fileID;
        Global.isVoicePlaying = true;

        // Marks this voice as played when it is listed in VoiceDic.
        if(ChatMessage.VoiceDic.ContainsKey(playingID))
        {
            ChatMessage.VoiceDic[playingID] = true;
        }

        // True only means the download request was accepted; playback begins in the download
        // handler.
        int ret = mVoiceEngine.DownloadRecordedFile(fileID, m_downloadpath, msgMaxLength);
        if (ret == 0)
        {
            return true;
        }
        else
        {
            AddSysMsg("错误代码：" + ret);
            return false;
        }
    }

    // 停止播放
    public void Click_StopPlayRecordFile()
    {
        if (string.IsNullOrEmpty(playingID))
        {
            return;
        }
        // playingID clears and stop is reported whatever the result, but the global playing flag
        // clears only on success.
        int ret = mVoiceEngine.StopPlayFile();
        param["state"] = "stop";
        param["id"] = playingID;
        MsgDispatch.SendMsg(MsgID.eChangeVoiceState, param);
        playingID = string.Empty;
        if (ret == 0)
        {
            Global.isVoicePlaying = false;
        }

    }

    // 语音转换为内容
    public void Click_SpeechToText(string fileID, int language = 0)
    {
        // The result arrives in the OnSpeechToText handler, which sends a message whenever
        // m_fileid is set.
        mVoiceEngine.SpeechToText(fileID, language, 6000);
    }

    /* 获取录音文件大小和时长 */
    public void Click_GetFileInfo(string filepath, int[] bytes, float[] seconds)
    {
        mVoiceEngine.GetFileParam(filepath, bytes, seconds);
    }

    #endregion

    //=====================================================================

    #region 发言后发送消息给服务器
    void SendMessageToServer(int type, string text, string target, string GPS)
    {
        int srvContortRes = System.Int32.MaxValue;
        // Channel types outside these six are dropped without sending.
        switch (type)
        {
            case (int)eChatType.tChannelPrivate:
                Global.mInterClient.PrivateChat(target, text, srvContortRes);
                break;
            case (int)eChatType.tChannelNormal:
                Global.mInterClient.NormalChat(text, srvContortRes);
                break;
            case (int)eChatType.tChannelTeam:
                Global.mInterClient.GroupChat(text, srvContortRes);
                break;
            case (int)eChatType.tChannelGuild:
                Global.mInterClient.GuildChat(text, srvContortRes);
                break;
            case (int)eChatType.tChannelWorld:
                Global.mInterClient.WorldChat(text, srvContortRes);
                break;
            case (int)eChatType.tChannelHorn:
                Global.mInterClient.HornChat(text, srvContortRes);
                break;
        }
    }
    #endregion

    /// <summary>
    /// Shared cooldown timestamps; starting at -30 lets the first send through at once.
    /// </summary>
    private static volatile float LastWorldChatTime = -30f;
    private static volatile float LastComChatTime = -30f;
    public void SetTargetName(string name)
    {
        targetName = name;
    }
    //检测是否可以发送语音消息
    public bool CheckCanSendVoideMsg()
    {
        // A private message needs only a target and has no cooldown.
        if (0 == Global.currenChatStyle) // 私聊
        {
            if (string.IsNullOrEmpty(targetName))
            {
                Global.Alert("请输入私聊对象！");
                return false;
            }
        }
        else if (Global.currenChatStyle == 4) // 世界
        {
            // The cooldown is recorded when the check passes, before the message is actually sent.
            // For example, last 10.0 and now 12.0 at timeScale 1 gives a gap of 2, not over 5, so
            // the player is told 6 - 2 = 4 seconds remain.
            if (Time.time - LastWorldChatTime > 5 * Time.timeScale)
            {
                LastWorldChatTime = Time.time;
                return true;
            }
            else
            {
                float time = 6 - (Time.time - LastWorldChatTime) / Time.timeScale;
                int t = (int)(time);
                Global.Alert("世界频道发言还需间隔" + t + "秒！");
                return false;
            }
        }
        else if (Global.currenChatStyle == 2) //组队
        {
            // Team chat needs at least one group member.
            if (Global.mInterClient.mMainCharacter.mGroupMembers.Count < 1)
            {
                Global.Alert("您未加入任何队伍，不能发言");
                return false;
            }
        }
        else if (Global.currenChatStyle == 3) // 公会
        {
            if (!checkInReqGuild())
            {
                Global.Alert("您还未加入任何公会");
                return false;
            }
        }
        else
        {
            // All remaining channels share one cooldown; only the alert text differs between horn
            // and nearby.
            if (Time.time - LastComChatTime > 5 * Time.timeScale)
            {
                LastComChatTime = Time.time;
                return true;
            }
            else
            {
                float time = 6 - (Time.time - LastComChatTime) / Time.timeScale;
                int t = (int)(time);
                if (Global.currenChatStyle == (int)eChatType.tChannelHorn)
                {
                    Global.Alert("喇叭频道发言还需间隔" + t + "秒！");
                }
                else
                {
                    Global.Alert("附近频道发言还需间隔" + t + "秒！");
                }
                return false;
            }
        }
        return true;
    }
    bool checkInReqGuild()
    {
        return GuildUtil.IsInGuild();
    }

    void AddSysMsg(string msg)
    {
        // Failures are written to the error log only; the player is not shown them.
        Debug.LogError(msg);
    }
}
