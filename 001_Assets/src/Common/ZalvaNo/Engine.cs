/*
 * Lazily created singleton that, on Init, creates the single GameObject other components attach
 * to; Loader.Instance calls Init when needed and adds itself to that object.
 */
using UnityEngine;
/// <summary>
/// Engine
/// </summary>
namespace ZalvaNo
{
    public class Engine
    {
        // as a singleton
        static Engine the_engine = null;
        public static Engine Instance
        {
            get
            {
                if (the_engine == null)
                {
                    the_engine = new Engine();
                }
                return the_engine;
            }
        }

		private GameObject the_gameobject;
		public GameObject GetGameObject()
		{
			return the_gameobject; 
		}

        private bool mInitialed;
        public bool IsInitialed
        {
            get { return mInitialed; }
        }
        /// <summary>
        /// A second call logs an error and keeps the first object; before Init, GetGameObject
        /// returns null.
        /// </summary>
        public void Init()
        {
            if (mInitialed)
            {
                Debug.LogError("!!! Engine already Init");
                return;
            }
            the_gameobject = new GameObject("ZalvaNo");
            mInitialed = true;
        }
    }
}
