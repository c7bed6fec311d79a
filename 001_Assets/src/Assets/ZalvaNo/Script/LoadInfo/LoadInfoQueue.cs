/*
 * Holds pending LoadInfo requests in a linked list so they can be appended, pushed to the front or
 * removed from the middle. It also tracks the single URL currently being downloaded
 * (CurrentWWWUrl) together with cancel and pause flags. Contains treats that in-flight URL as
 * queued, so a duplicate request for it is still detected. Clear keeps only the requests marked
 * ClearStillCallback and flags the in-flight download as cancelled.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZalvaNo
{
    public class LoadInfoQueue
    {
        private bool bb;

        private LinkedList<LoadInfo> mQueue = new LinkedList<LoadInfo>();
        public Dictionary<string, List<LoadInfo>> RestLoadInfo = new Dictionary<string, List<LoadInfo>>();

        public LoadInfoQueue()
        {
            IsLoadDone = true;
            IsCancelled = false;
            IsPausing = false;
        }

        public bool IsLoadDone
		{
            set { this.bb = value; }
        }

        public bool IsCancelled
        {
            get;
            set;
        }

        public bool IsInMiddleWWW
        {
            get
            {
                // A download counts as in progress whenever CurrentWWWUrl is set, so it has to be
                // reset to null once the download ends.
                return this.CurrentWWWUrl != null;
            }
        }

        public string CurrentWWWUrl
        {
            get;
            set;
        }

        public bool IsPausing
        {
            get;
            set;
        }

        public void Enqueue(LoadInfo info)
        {
            mQueue.AddLast(info);
        }

        public void Insert(LoadInfo info )
        {
            mQueue.AddFirst(info);
        }

        public LoadInfo Dequeue()
        {
            // Precondition: the queue is not empty. On an empty list First is null and this throws
            // NullReferenceException.
            LoadInfo loadInfo = mQueue.First.Value;
            mQueue.RemoveFirst();
            return loadInfo;
        }

        public void Remove(LoadInfo info)
        {
            mQueue.Remove(info);
        }

        public void Clear()
        {
            if (IsInMiddleWWW)
            {
                // The running download is not in the list, so it can only be flagged through
                // IsCancelled.
                IsCancelled = true;
            }

            List<LoadInfo> clearStillCallbackList = new List<LoadInfo>();
            while (mQueue.Count > 0)
            {
                LoadInfo li = mQueue.First.Value;
                // Requests marked ClearStillCallback survive the clear and are added back below;
                // all others are dropped.
                if( li.ClearStillCallback )
                {
                    clearStillCallbackList.Add( li );
                }

                mQueue.RemoveFirst();
            }

            mQueue.Clear();
            for( int i = clearStillCallbackList.Count - 1; i >= 0; --i)
            {
                mQueue.AddLast( clearStillCallbackList[i] );
            }

            clearStillCallbackList.Clear();
            clearStillCallbackList = null;
        }

        public int Count()
        {
            return mQueue.Count;
        }

        /// <summary>
        /// 判断队列中是否存在该URL对应的加载消息
        /// </summary>
        /// <param name="url">URL.</param>
        public bool Contains( string url, out LoadInfo info )
        {
            info = null;
            if( url == null )
            {
                return false;
            }

            // A match on the in-flight URL returns true with info left null, because that request
            // is not held in the queue.
            if( url == CurrentWWWUrl )
            {  
                // 当前Url正在加载中，不需要烦恼，直接认为在队列里
                // 表示Url正在被加载，资源即将被加载，也算队列里存在相应的Url
                return true;
            }

            foreach (var li in mQueue)
            {
                if (li.Url == url)
                {
                    info = li;
                    return true;
                }
            }

            return false;
        }

        public bool Contains( string url )
        {
            LoadInfo li;
            return Contains( url, out li );
        }
    }
}
