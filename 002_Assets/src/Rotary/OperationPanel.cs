using UnityEngine;

/// <summary>The skill wheel's operation panel; Reversal puts it on the other side of the screen.</summary>
public class OperationPanel : MonoBehaviour
{
    public static OperationPanel Instance;
    public bool mReversed;

    void Awake()
    {
        Instance = this;
    }

    public void Reversal(bool reversed)
    {
        mReversed = reversed;
        Vector3 scale = transform.localScale;
        transform.localScale = new Vector3(reversed ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x), scale.y, scale.z);
    }
}
