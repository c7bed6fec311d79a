using UnityEngine;

/// <summary>The general targets panel: a target taken shrinks away to the panel's points.</summary>
public class AchieveSystem : MonoBehaviour
{
    public Transform m_pointTarget;

    public void SetAnimeObj(GameObject target)
    {
        GameObject copy = Instantiate(target, target.transform.parent);
        copy.transform.position = target.transform.position;
        TweenScale.Begin(copy, 0.4f, Vector3.zero);
        TweenPosition.Begin(copy, 0.4f, copy.transform.parent.InverseTransformPoint(m_pointTarget.position));
        Destroy(copy, 0.4f);
    }
}
