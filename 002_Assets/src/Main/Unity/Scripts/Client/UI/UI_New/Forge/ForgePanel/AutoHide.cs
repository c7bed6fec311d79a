/*
 * Hides its GameObject m_time seconds after each enable by counting m_flowTime down in Update; a
 * non-positive m_time never hides it.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour
{
    public float m_time = 2;
    private float m_flowTime;

    void OnEnable()
    {
        m_flowTime = m_time;
    }

    void Update()
    {
        if (m_flowTime > 0)
        {
            m_flowTime -= Time.deltaTime;
            if (m_flowTime <= 0)
                this.gameObject.SetActive(false);
        }
    }

}
