/*
 * Shows one node in one of three states: activated, waiting, or neither. It does this by switching
 * two child objects, which Awake looks up by name.
 */
using UnityEngine;

/// <summary>
/// 对象所属Transform必须含有Activate 和WaitActivate两个GameObject对象
/// </summary>
public class NeiGongNode : MonoBehaviour
{
    /// <summary>
    /// Both children are found once in Awake, so the setters below must not be called before Awake
    /// has run.
    /// </summary>
    private GameObject activated = null;
    private GameObject waitActivate = null;

    void Awake()
    {
        activated = transform.Find("Activate").gameObject;
        waitActivate = transform.Find("WaitActivate").gameObject;
    }

    public void SetActive()
    {
        activated.SetActive(true);
        waitActivate.SetActive(false);
    }

    public void SetWaitActive()
    {
        activated.SetActive(false);
        waitActivate.SetActive(true);
    }

    public void SetDefault()
    {
        activated.SetActive(false);
        waitActivate.SetActive(false);
    }

}
