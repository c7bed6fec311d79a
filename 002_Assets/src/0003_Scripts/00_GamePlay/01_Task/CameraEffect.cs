/*
 * Shows a map-loading panel and runs post-load resumption, driven by dispatcher messages. Start
 * subscribes to the open-loading, map-loaded and shake messages, and OnDestroy removes the same
 * three handlers. Opening instantiates the panel once under MainPanel and gives it a reference to
 * this component. Map-loaded asks the panel to stop. Over destroys the panel, clears the loading
 * flags and resumes whatever DisplayMap's static state marks as pending: cross-map pathing, auto
 * fight or a deferred NPC sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using ZalvaNo;


public class CameraEffect : MonoBehaviour
{
    public static int mNPCID = 0;

    public Camera GameCamera;

    public BlurEffect blur;

    public bool showLoading = false;

    public bool bool_Twirl;

    public bool DelyPlayNpcSound = false;

    public string NpcName = string.Empty;

    public Transform MainPanel = null;

    public XmlDataParse _XmlDataParse = null;

    public Vector3 NpcPos = Vector3.zero;

    GameObject MapLoading=null;

    MapLoading mMapLoading;

    void Start()
    {
        ZalvaNo.MsgDispatch.AddListener(MainCommand.CG_OPENLOADING, OpenMapLoading);
        ZalvaNo.MsgDispatch.AddListener(MainCommand.CG_MAPLOADED, QuitMapLoading);
        ZalvaNo.MsgDispatch.AddListener(MainCommand.CG_SHAKECAMERA, CameraShake);
    }

    void OnDestroy()
    {

        ZalvaNo.MsgDispatch.RemoveListener(MainCommand.CG_OPENLOADING, OpenMapLoading);
        ZalvaNo.MsgDispatch.RemoveListener(MainCommand.CG_MAPLOADED, QuitMapLoading);
        ZalvaNo.MsgDispatch.RemoveListener(MainCommand.CG_SHAKECAMERA, CameraShake);

    }

    void OpenMapLoading(object param)
    {
        StartInstantiate();
    }

    void QuitMapLoading(object param)
    {
        InMap();
    }

    void CameraShake(object param)
    {
        Shake();
    }


    public void StartInstantiate() 
    {
        // showLoading and the null check stop repeated open messages from creating a second panel;
        // Over is the only place that resets both.
        if (!showLoading)
        {
            this.showLoading = true;
            if (MapLoading == null)
            {
                MapLoading = (GameObject)GameObject.Instantiate(Resources.Load("MapLoading/Prefab/MapLoadingPanel"));
                this.mMapLoading = this.MapLoading.GetComponent<MapLoading>();
                // The panel keeps a back-reference to this component.
                this.mMapLoading.mCameraEffect = this;
                this.MapLoading.transform.parent = MainPanel;
                this.MapLoading.transform.localScale = Vector3.one;
                this.MapLoading.transform.localPosition = Vector3.zero;
                mMapLoading.StartLoading();
            }
        }

    }

    public void Shake()
    {
        // Rocks the main camera's z rotation by 3 over 0.3 s; StopShake halts it at 0.9 s and
        // zeroes this object's rotation.
        iTween.ShakeRotation(Camera.main.gameObject, iTween.Hash("z", 3, "time", 0.3f, "LoopType", "pingPong"));
        Invoke("StopShake", 0.9f);
    }
    void StopShake()
    {
        iTween.Stop(Camera.main.gameObject, false);
        gameObject.transform.eulerAngles = Vector3.zero;
    }


    /// <summary>
    /// 用来指示效果何时开始迭代
    /// </summary>
    IEnumerator InWait()
    {

        while (blur.iterations <= 0)
        {
            blur.iterations--;
            yield return false;
        }
        Over();
    }

    /// <summary>
    /// 用来指示效果何时开始迭代
    /// </summary>
    IEnumerator OutWait()
    {
        while (blur.iterations >= 3)
        {
            blur.iterations++;
            yield return false;
        }
        blur.iterations = 3;
    }


    public void InMap()
    {
        StartCoroutine(MoveIn());
    }

    IEnumerator MoveIn()
    {
        // Yielding any non-null value resumes the coroutine next frame, so StopLoading runs one
        // frame after the map-loaded message.
        yield return this.MapLoading!=null; 
        if (mMapLoading!=null)
        {
            mMapLoading.StopLoading();
        }
    }

    public void DestroyMapLoading()
    {
        // Zero means no stored size, so the camera keeps its current orthographic size.
        if (DisplayMap.GameCameraSize != 0f)
        {
            Camera.main.orthographicSize = DisplayMap.GameCameraSize;
        }

        if (DisplayMap.mGround != null)
        {
            DisplayMap.mGround.mMapLodingEnterMap = false;
        }
        Over();
    } 

    public void Over()
    {

        // The flag is cleared first, so CG_STOPFLYTO is sent once per fly-to.
        if (DisplayMap.mIsFlyTo)
        {
            DisplayMap.mIsFlyTo = false;
            ZalvaNo.MsgDispatch.SendMsg(MainCommand.CG_STOPFLYTO, null, false);
        }
        if (MapLoading != null)
        {
            UnityEngine.Object.Destroy(MapLoading);
            // CG_MAPLOADING with true is sent only when a panel actually existed.
            ZalvaNo.MsgDispatch.SendMsg(MainCommand.CG_MAPLOADING, true, false);
        }
        this.showLoading = false;
        this.MapLoading = null;
        DisplayMap.mIsStopDoingSth = false; 
        // Cross-map pathing wins: it receives the saved target and fly-to-fight flag; otherwise a
        // pending fly-to-fight sets auto fight state 2 and starts target search.
        if (DisplayMap.mIsCrossAuto)
        {
            DisplayMap.CrossAutoFindRoad(DisplayMap.mLastFindMap, DisplayMap.mLastFindMapX, DisplayMap.mLastFindMapY,
            DisplayMap.mLastFindTargetName, DisplayMap.mWalk, DisplayMap.mFlyToFight, false, 2);
        }
        else if (DisplayMap.mFlyToFight)
        {
            DisplayMap.mFlyToFight = false;
            DisplayMap.mAutoFightState = 2;
            DisplayMap.mStartFindTarget = true;
        }
        // The sound deferred during loading plays once, then name and position are cleared so it
        // is not repeated.
        if (DelyPlayNpcSound)
        {
            _XmlDataParse.PlayNpcSound(NpcName, NpcPos);
            DelyPlayNpcSound = false;
            NpcName = string.Empty;
            NpcPos = Vector3.zero;
        }
    }
}
