/*
 * Base MonoBehaviour whose virtual AFUIInit takes one untyped argument and does nothing.
 */
namespace ZalvaNo
{
    using UnityEngine;
    public class AFUI : MonoBehaviour
    {

        public virtual void AFUIInit(object param)
        {

        }
    }
}
