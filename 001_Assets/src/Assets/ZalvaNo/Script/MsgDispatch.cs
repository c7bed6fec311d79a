/*
 * Static front end to a single MsgModule, which it attaches lazily to the Engine's GameObject
 * after initialising the Engine if needed. Every call silently does nothing when no Engine object
 * exists. Ids that arrive as long or uint are converted to int before forwarding. This way the
 * same numeric id compares equal to listeners registered with an int.
 */
using System;
using UnityEngine;

namespace ZalvaNo
{
    public class MsgDispatch
    {   
        /// <summary>Ids that panels listen on: the server's (as InterClient dispatches them) and the UI's own.</summary>
        public class MSG_TYPE
        {
            public const int NPC_TALK_WND = 13314;
            public const int COUNT_DOWN = 16197;
            public const int ENABLE_WND = 17087;
            public const int DISPATCHMSG_TYPE_SOCKETIO_ERROR = (int)global::DISPATCHMSG_TYPE.DISPATCHMSG_TYPE_SOCKETIO_ERROR;
            public const int TIPS_WND_NORMAL = 32879;
            public const int SHENQI_RANDOM_TABEL = 20140;
        }

        static MsgModule _instance;
        /// <summary>
        /// Retried on every access while it returns null, because _instance is only stored once a
        /// component is attached.
        /// </summary>
        static MsgModule instance
        {
            get{
                if( _instance == null )
                {
                    if (!Engine.Instance.IsInitialed)
                    {
                        Engine.Instance.Init();
                    }

                    var engineGameObject = Engine.Instance.GetGameObject();
                    if (engineGameObject == null)
                        return null;
                    _instance = Engine.Instance.GetGameObject().AddComponent<MsgModule>();
                }
                return _instance;
            }
        }
        
        public static void AddListener( object id, Action<object> action )
        {
            if( instance != null )
			{
				// A boxed long 5 does not equal a boxed int 5, so without this conversion a
				// listener keyed by int would never fire. Convert.ToInt32 throws OverflowException
				// for values outside the int range.
				if( id is long || id is uint ) id = Convert.ToInt32(id);
                instance.AddListener( id, action );
			}
        }
        
        public static void RemoveListener( object id, Action<object> action )
        {
            if( instance != null )
			{
				if( id is long || id is uint ) id = Convert.ToInt32(id);
                instance.RemoveListener( id, action );
			}
        }
        
        public static void SendMsg( object id, object param = null, bool executeRightNow = false )
        {
            if( instance != null )
			{
				if( id is long || id is uint ) id = Convert.ToInt32(id);
                instance.SendMsg( id, param, executeRightNow );
			}
        }

        public static void InsertMsg( object id, object param )
        {
            if( instance != null )
			{
				if( id is long || id is uint ) id = Convert.ToInt32(id);
                instance.InsertMsg( id, param );
			}
        }
    }
}
