using UnityEngine;

/// <summary>The map change's loading screen, shown while the camera effect runs.</summary>
public class MapLoading : MonoBehaviour
{
    public CameraEffect mCameraEffect;

    public void StartLoading()
    {
        gameObject.SetActive(true);
    }

    public void StopLoading()
    {
        gameObject.SetActive(false);
    }
}
