/*
 * Base MonoBehaviour with empty virtual hooks that UI components override for setup, refresh and
 * window requests.
 */
using UnityEngine;

public class CustomBehavior : MonoBehaviour
{
    public virtual void Init(object param) { }
    public virtual void Refresh(object param) { }
    public virtual void Requestor(FullShieldWindowMsg menu) { }
}
