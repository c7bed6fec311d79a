/*
 * Queues messages and delivers them through an EventSystem to the listeners registered for each
 * id. SendMsg appends and InsertMsg prepends under a lock on the queue list, so producers on other
 * threads can post. Update then drains the queue on Unity's main thread each frame. Immediate
 * sends skip the queue and fire the listeners at once on the caller's thread.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ZalvaNo
{
    public class MsgModule : MonoBehaviour
    {
        List<Message> msgQueue = new List<Message>();
        EventSystem<object> eventSystem = new EventSystem<object>();

        class Message
        {
            public object id;
            public object param;
            
            public Message(object id, object param)
            {
                this.id = id;
                this.param = param;
            }
        }
        
        public static MsgModule Create(string name)
        {
            GameObject gameObject = new GameObject();
            if(null != name)
            {
                gameObject.name = name;
            }
            return gameObject.AddComponent<MsgModule>();
        }
        
        public static void Destroy(MsgModule msgModule)
        {
            GameObject.Destroy(msgModule.gameObject);
        }

        public void Clear()
        {
            ClearMsg();
            ClearListener();
        }

        public void ClearListener()
        {
            // Swapping in a new EventSystem drops every listener at once.
            eventSystem = new EventSystem<object>();
        }

        public void ClearMsg()
        {
            var temp = msgQueue;
            // temp is the same list object as msgQueue, so every method locks on one monitor.
            lock(temp)
            {
                msgQueue.Clear();
            }
        }
        
        public void AddListener(object id, Action<object> action)
        {
            eventSystem.AddListener<object>(id, action);
        }
        
        public void RemoveListener(object id, Action<object> action)
        {
            eventSystem.RemoveListener<object>(id, action);
        }
        
        public void SendMsg(object id, object param)
        {
            SendMsg(id, param, false);
        }
        
        public void SendMsg(object id, object param, bool executeRightNow)
        {
            if (executeRightNow)
            {
                // Runs the listeners synchronously, ahead of anything already queued.
                eventSystem.Trigger<object>(id, param);
            }
            else
            {
                var temp = msgQueue;
                lock(temp)
                {
                    msgQueue.Add(new Message(id, param));
                }
            }
        }

        public void InsertMsg( object id, object param )
        {
            var temp = msgQueue;
            lock( temp )
                msgQueue.Insert(0, new Message(id, param));
        }
        
        void Update()
        {
            // Keeps going until the queue is empty, so messages that handlers post during this
            // loop are delivered in the same frame.
            while (!isMsgQueueEmpty())
            {
                ProcessOneMsg();
            }
        }
        
        void ProcessOneMsg()
        {
            Message msg = null;
            var temp = msgQueue;
            lock(temp)
            {
                if (msgQueue.Count > 0)
                {
                    msg = msgQueue[0];
                    msgQueue.RemoveAt(0);
                }
            }
            if (msg != null)
            {
                // Triggered outside the lock, so other threads can keep posting while a handler
                // runs.
                eventSystem.Trigger<object>(msg.id, msg.param);
            }
        }

        bool isMsgQueueEmpty()
        {
            var temp = msgQueue;
            lock(temp)
            {
                if(msgQueue.Count > 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        void OnDestroy()
        {
            // Pending messages and listeners are released along with the component.
            Clear();
        }
    }
}
