using UnityEngine;

/// <summary>A mount's inner animation ("in/" and its id) drawn on a sprite by DrawMount; the loading shows until it draws.</summary>
public class MountInnerAnimation : MonoBehaviour
{
    public DrawMount draw;

    public void StartDraw(int id, tk2dSprite sprite, GameObject loading)
    {
        loading.SetActive(true);
        draw.StartDraw("in/" + id, sprite, id, Vector3.zero, ok => loading.SetActive(!ok));
    }
}
