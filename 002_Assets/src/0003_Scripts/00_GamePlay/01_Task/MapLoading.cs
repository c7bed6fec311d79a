using UnityEngine;

/// <summary>The map change's loading screen, shown while the camera effect runs; when it stops, the camera effect
/// takes it down and the game goes on (CameraEffect.DestroyMapLoading).</summary>
public class MapLoading : MonoBehaviour
{
    public CameraEffect mCameraEffect;

    public void StartLoading()
    {
        gameObject.SetActive(true);
    }

    public void StopLoading()
    {
        mCameraEffect.DestroyMapLoading();
    }
}
