using System;
using UnityEngine;

namespace ZalvaNo
{
    public class MsgDispatch
    {   
        static MsgModule _instance;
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
				if( id is long ) id = Convert.ToInt32(id);
                instance.AddListener( id, action );
			}
        }
        
        public static void RemoveListener( object id, Action<object> action )
        {
            if( instance != null )
			{
				if( id is long ) id = Convert.ToInt32(id);
                instance.RemoveListener( id, action );
			}
        }
        
        public static void SendMsg( object id, object param = null, bool executeRightNow = false )
        {
            if( instance != null )
			{
				if( id is long ) id = Convert.ToInt32(id);
                instance.SendMsg( id, param, executeRightNow );
			}
        }

        public static void InsertMsg( object id, object param )
        {
            if( instance != null )
			{
				if( id is long ) id = Convert.ToInt32(id);
                instance.InsertMsg( id, param );
			}
        }
    }
}
