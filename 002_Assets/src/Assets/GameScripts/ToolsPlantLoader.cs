using UnityEngine;

/// <summary>
/// The collecting bar (herbs, ores): collecting asks the server to collect the target and shows the bar until
/// it is done or stopped; it gets the character off the mount first.
/// </summary>
public class ToolsPlantLoader : MonoBehaviour
{
    public bool mShowLoading;
    public UISlider mBar;
    public float mTime = 3f;
    private float mStart;

    public void StartToCollectPlant()
    {
        if (DisplayMap.mTarget == null || DisplayMap.mTarget.AttackTarget == null)
        {
            return;
        }
        Global.mInterClient.CollectPlant(DisplayMap.mTarget.AttackTarget.mParam);
        mStart = Time.time;
        mShowLoading = true;
        gameObject.SetActive(true);
    }

    public void DownMount()
    {
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.mMountClose = true;
        }
    }

    public void StopLoading()
    {
        mShowLoading = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!mShowLoading)
        {
            return;
        }
        float t = (Time.time - mStart) / mTime;
        if (mBar != null)
        {
            mBar.value = Mathf.Clamp01(t);
        }
        if (t >= 1f)
        {
            StopLoading();
        }
    }
}
