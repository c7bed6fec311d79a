/*
 * Loads resources by URL through per-category queues, each drained one request at a time by its
 * own coroutine, using WWW or, for local paths on WebGL, direct file reads. Load tidies the URL
 * and redirects http requests to a saved copy when one exists. It merges repeat requests for a
 * queued URL so one load answers every caller, and it either queues the request or, with
 * DownloadNow, loads it at once. Fetched bytes may be saved, decrypted in place and turned into
 * text, bytes, a texture, a bundle or a bundle's first asset. Tagged results go into a URL-keyed
 * cache.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace ZalvaNo
{
    /// <summary>
    /// Must sit on a GameObject to run coroutines; Instance supplies one, and Init must be called
    /// before Load.
    /// </summary>
    public class Loader : MonoBehaviour
    {
        static Loader the_instance = null;
        /// <summary>
        /// First access initializes Engine if needed and adds the Loader component to the Engine
        /// GameObject, which then hosts every loading coroutine.
        /// </summary>
        public static Loader Instance
        {
            get
            {
                if (the_instance == null)
                {
                    if (!Engine.Instance.IsInitialed)
                    { Engine.Instance.Init(); }
                    the_instance = Engine.Instance.GetGameObject().AddComponent<Loader>();
                }
                return the_instance;
            }
        }
        //_________________________

        private string mSavePath;
        public string SavePath { get { return mSavePath; } }
        private bool mIsWebGL;
        /// <summary>
        /// Cache of tagged results, keyed by URL or, for saved http downloads, by the local cache
        /// path; ProcessManagerTag fills it.
        /// </summary>
        private Dictionary<string, ManageInfo> mManageDict = new Dictionary<string, ManageInfo>();
        /// <summary>
        /// One queue per category, each drained by its own RoutineUpdate coroutine. Category c
        /// &gt;= 0 is paired with -(c+1), for example 0 with -1 and 2 with -3; the paired queue
        /// holds http loads that ProcessLocalExist moves there.
        /// </summary>
        private Dictionary<int, LoadInfoQueue> mLoadQueues = new Dictionary<int, LoadInfoQueue>();
        private bool mInitialed;
        public static readonly byte[] AssetBundleOriginBytes = new byte[] { 85, 110, 105, 116, 121 }; // "Unity"
        /// <summary>
        /// Only the first call takes effect. savePath gets a trailing slash, so "cache" becomes
        /// "cache/"; SaveFile relies on this to find a directory part.
        /// </summary>
        public bool Init(string savePath, bool isWebGL = false)
        {
            if (mInitialed)
            {
                Debug.LogError("!!! Loader Init can Only be called once");
                return false;
            }
            mSavePath = savePath.EndsWith("/") ? savePath : (savePath + "/");
			mIsWebGL = isWebGL;
            mInitialed = true;
            return true;
        }
        /// <summary>
        /// Returns true for an empty URL, and for a URL already queued in category, in which case
        /// the_category is set to category; otherwise the_category is left untouched.
        /// </summary>
        bool IsUrlHandled(string url, int category, ref int the_category)
        {
            if (string.IsNullOrEmpty(url))
            {
                return true;
            }
            if (mLoadQueues.ContainsKey(category))
            {
                LoadInfoQueue queue = mLoadQueues[category];
                if (queue.Contains(url))
                {
                    the_category = category;
                    return true;
                }
                return false;
            }
            return false;
        }
        
        /// <summary>
        /// DownloadNow path that bypasses the queues, so pause, cancel and duplicate merging do not
        /// apply. A cached entry answers at once, but only if its type matches; a URL with no
        /// cached entry is loaded by a new coroutine.
        /// </summary>
        void ProcessImmediateWWW(LoadInfo info)
        {
            string url = info.Url;
            ManageInfo @managed;
            if (mManageDict.TryGetValue(url, out @managed))
            {
                if (@managed.type == info.Type)
                {
                    InvokeCallback(info.Callback, @managed.data, info.Param);
                }
            }
            else
            {
                StartCoroutine(DoProcessImmediateWWW(info));
            }
        }

        /// <summary>
        /// Same decoding steps as RoutineUpdate, applied to a single request and answering only
        /// that request's own callback.
        /// </summary>
        private IEnumerator DoProcessImmediateWWW(LoadInfo info)
        {
            string url = info.Url;
            bool isOriginWWW = true;
            object result = null;
            byte[] theBytes = null;
            if (mIsWebGL && url.IndexOf("http", StringComparison.OrdinalIgnoreCase) != 0)
            {
                byte[] bytes = File.ReadAllBytes(url);
                // Raw bytes are kept whenever they must be saved, decrypted or returned as BYTES.
                if (info.IsSaveFile || info.NeedDecode || info.Type == WWWEnum.BYTES)
                {
                    theBytes = bytes;
                }
                if (info.Type == WWWEnum.TEXT)
                {
                    result = Encoding.UTF8.GetString(bytes);
                }
                else if (info.Type == WWWEnum.BYTES)
                {
                    if (!info.NeedDecode)
                    {
                        result = bytes;
                    }
                }
                else if (info.Type == WWWEnum.TEXTURE)
                {
                    // Logged for every local TEXTURE; a result is still produced only through the
                    // NeedDecode step further down.
                    Debug.LogError("!!! Loader Unspoort load not encrypt local file TEXTURE: " + info.Url);
                }
                else if (info.Type == WWWEnum.ASSETBUNDLE)
                {
                    if (!info.NeedDecode)
                    {
                        result = AssetBundle.LoadFromMemory(bytes);
                    }
                }
                else if (info.Type == WWWEnum.MAIN_ASSET)
                {
                    if (!info.NeedDecode)
                    {
                        AssetBundle tempAssetBundle = AssetBundle.LoadFromMemory(bytes);
                        String[] assetNames = tempAssetBundle.GetAllAssetNames();
                        if (assetNames != null && assetNames.Length > 0)
                        {
                            // MAIN_ASSET yields the first asset by name; Unload(false) releases
                            // the bundle but keeps the loaded asset.
                            AssetBundleRequest request = tempAssetBundle.LoadAssetAsync(assetNames[0]);
                            yield return request;
                            result = request.asset;
                        }
                        tempAssetBundle.Unload(false);
                    }
                }
                isOriginWWW = false;
            }
            if (isOriginWWW)
            {
                WWW www = info.Form != null ? new WWW(url, info.Form) : new WWW(url);
                yield return www;
                if (!string.IsNullOrEmpty(www.error) || Is3GLoadFail(www, info, ref theBytes))
                {
                    // On failure the callback gets null, and saving and caching are skipped.
                    www.Dispose();
                    InvokeCallback(info.Callback, null, info.Param);
                    yield break;
                }
                if (info.IsSaveFile || info.NeedDecode || info.Type == WWWEnum.BYTES)
                {
                    if (theBytes == null)
                    {
                        theBytes = www.bytes;
                    }
                }
                if (info.Type == WWWEnum.TEXT)
                {
                    result = www.text;
                }
                else if (info.Type == WWWEnum.BYTES)
                {
                    if (!info.NeedDecode)
                    {
                        result = theBytes;
                    }
                }
                else if (info.Type == WWWEnum.TEXTURE)
                {
                    if (!info.NeedDecode)
                    {
                        result = www.texture;
                    }
                }
                else if (info.Type == WWWEnum.ASSETBUNDLE)
                {
                    if (!info.NeedDecode)
                    {
                        result = www.assetBundle;
                    }
                }
                else if (info.Type == WWWEnum.MAIN_ASSET)
                {
                    if (!info.NeedDecode)
                    {
                        AssetBundle tempAssetBundle = www.assetBundle;
                        String[] assetNames = tempAssetBundle.GetAllAssetNames();
                        if (assetNames != null && assetNames.Length > 0)
                        {
                            AssetBundleRequest request = tempAssetBundle.LoadAssetAsync(assetNames[0]);
                            yield return request;
                            result = request.asset;
                        }
                        tempAssetBundle.Unload(false);
                    }
                }
                www.Dispose();
            }
            if (info.IsSaveFile)
            {
                SaveFile(url, theBytes);
            }
            if (!info.NeedDecode)
            {
                InvokeCallback(info.Callback, result, info.Param);
            }
            else if (info.Type == WWWEnum.TEXT)
            {
                InvokeCallback(info.Callback, result, info.Param);
            }
            else if (info.Type == WWWEnum.BYTES)
            {
                // SaveFile has already run, so the cached file keeps the bytes as downloaded, and
                // only the in-memory copy is decrypted.
                DecryptDataNoAlloc(theBytes);
                result = theBytes;
                InvokeCallback(info.Callback, result, info.Param);
            }
            else if (info.Type == WWWEnum.ASSETBUNDLE || info.Type == WWWEnum.MAIN_ASSET || info.Type == WWWEnum.TEXTURE)
            {
                DecryptDataNoAlloc(theBytes);
                // Decrypted data is loaded as a bundle even for TEXTURE, whose result is then the
                // bundle's first asset.
                AssetBundleCreateRequest request = AssetBundle.LoadFromMemoryAsync(theBytes);
                yield return request;
                AssetBundle assetBundle = request.assetBundle;
                if (assetBundle == null)
                {
                    Debug.LogError("!!! assetBundle error: " + info.Url);
                }
                if (info.Type == WWWEnum.ASSETBUNDLE)
                {
                    result = assetBundle;
                    InvokeCallback(info.Callback, result, info.Param);
                }
                else
                {
                    if (assetBundle != null)
                    {
                        // The first of all loaded assets is the result. The callback runs before
                        // the bundle is unloaded, and Unload(false) keeps that asset alive.
                        AssetBundleRequest assetRequest = assetBundle.LoadAllAssetsAsync();
                        yield return assetRequest;
                        UnityEngine.Object[] asset = assetRequest.allAssets;
                        if (asset != null && asset.Length > 0)
                        {
                            result = asset[0];
                        }
                        else
                        {
                            Debug.LogErrorFormat("assetBundle {0} has NO asset", info.Url);
                        }
                    }
                    InvokeCallback(info.Callback, result, info.Param);
                    if (assetBundle != null)
                    {
                        assetBundle.Unload(false);
                    }
                }
            }
            // Runs after the callback; InvokeCallback catches exceptions, so a tagged result is
            // cached even if the callback threw.
            ProcessManagerTag(info, result);
        }

        /// <summary>
        /// Returns the cached data straight away when the URL is in the managed cache; otherwise
        /// returns null, and the result arrives through the callback. Returns null without loading
        /// when Init was not called or Category is negative.
        /// </summary>
        public object Load(LoadInfo info)
        {
            if (!mInitialed)
            {
                Debug.LogError("!!! Loader Init is Not be called");
                return null;
            }
            if (info.Category < 0)
            {
                Debug.LogError("!!! Category must >= 0");
                return null;
            }
            var url = info.Url;
            if (url.IndexOf("http", StringComparison.OrdinalIgnoreCase) == 0)
            {
                var index = url.IndexOf("//", StringComparison.OrdinalIgnoreCase);
                if (index > 0)
                {
                    String leftString = url.Substring(0, index + "//".Length);
                    String rightString = url.Substring(index + "//".Length);
                    rightString = rightString.Replace("//", "/");
                    info.Url = leftString + rightString;
                }
            }
            // ForceLoadOriginURL skips both the cached-file redirect and the category
            // reassignment.
            if (!info.ForceLoadOriginURL)
            {
                int the_category = info.Category;
                // Checks the category's own queue and then its paired -(c+1) queue; if either
                // already holds this URL, the request joins that category so it can merge with the
                // queued request.
                bool isHandled = IsUrlHandled(info.Url, info.Category, ref the_category) || IsUrlHandled(info.Url, -(info.Category + 1), ref the_category);
                ProcessLocalExist(info, isHandled, the_category);
            }
            if (info.DownloadNow)
            {
                // The immediate path neither creates category queues nor merges duplicates.
                ProcessImmediateWWW(info);
                return null;
            }

            var category = info.Category;
            // A category's queue and coroutine are created on first use.
            if (!mLoadQueues.ContainsKey(category) && !SpawnCoroutine(category))
            {
                return null;
            }
            ManageInfo @managed;
            // Checked after the redirect above, so a saved http download is found under its
            // local-path key.
            if (mManageDict.TryGetValue(info.Url, out @managed))
            {
                return @managed.data;
            }
            LoadInfoQueue queue = mLoadQueues[category];
            string theKey = info.Url;
            LoadInfo old;
            // A URL already waiting in the queue is not queued twice. The new request is parked in
            // RestLoadInfo, and InvokeAll answers it when the queued request finishes.
            var isIn = queue.Contains(theKey, out old);
            if (isIn)
            {
                // DontDestroy and ManageTag from the newer request are copied to the queued
                // request and then to every parked one, so the cached result carries them. With
                // InsertQueue, the queued request is re-added through Insert, the same call used
                // for new InsertQueue requests.
                if (info.InsertQueue && old != null)
                {
                    if (info.DontDestroy)
                    {
                        old.DontDestroy = true;
                    }
                    if (!String.IsNullOrEmpty(info.ManageTag))
                    {
                        old.ManageTag = info.ManageTag;
                    }
                    queue.Remove(old);
                    queue.Insert(old);
                }
                List<LoadInfo> sameInfoList;
                if (queue.RestLoadInfo.TryGetValue(theKey, out sameInfoList))
                {
                    if (info.DontDestroy)
                    {
                        for (int i = 0; i < sameInfoList.Count; ++i)
                        {
                            sameInfoList[i].DontDestroy = true;
                        }
                    }
                    if (!string.IsNullOrEmpty(info.ManageTag))
                    {
                        for (int i = 0; i < sameInfoList.Count; ++i)
                        {
                            sameInfoList[i].ManageTag = info.ManageTag;
                        }
                    }
                    sameInfoList.Add(info);
                }
                else
                {
                    sameInfoList = new List<LoadInfo>();
                    sameInfoList.Add(info);
                    queue.RestLoadInfo.Add(theKey, sameInfoList);
                }
                // Merged requests return null; their callback runs later.
                return null;
            }
            if (info.InsertQueue)
            {
                queue.Insert(info);
            }
            else
            {
                queue.Enqueue(info);
            }

            return null;
        }
        /// <summary>
        /// Clears category c and its paired -(c+1) queue; parked duplicates survive only if
        /// ClearStillCallback is set.
        /// </summary>
        public void ClearQueue(int category)
        {
            LoadInfoQueue queue = null;
            if (mLoadQueues.TryGetValue(category, out queue))
            {
                queue.Clear();
                ClearRestLoadInfo(queue.RestLoadInfo);
            }
            int category2 = -(category + 1);
            if (mLoadQueues.TryGetValue(category2, out queue))
            {
                queue.Clear();
                ClearRestLoadInfo(queue.RestLoadInfo);
            }
        }

        /// <summary>
        /// Removal happens after the scan so the list is not changed while it is being indexed;
        /// lists that end up empty stay in the dictionary.
        /// </summary>
        private void ClearRestLoadInfo(Dictionary<string, List<LoadInfo>> dicts)
        {
            foreach (List<LoadInfo> list in dicts.Values)
            {
                List<LoadInfo> deleteInfoList = new List<LoadInfo>();
                for (int i = 0; i < list.Count; ++i)
                {
                    if (!list[i].ClearStillCallback)
                    {
                        deleteInfoList.Add(list[i]);
                    }
                }
                for (int k = 0; k < deleteInfoList.Count; ++k)
                {
                    list.Remove(deleteInfoList[k]);
                }
            }
        }

        /// <summary>
        /// Same as ClearQueue, applied to every queue, paired ones included.
        /// </summary>
        public void ClearAllQueues()
        {
            foreach (LoadInfoQueue queue in mLoadQueues.Values)
            {
                queue.Clear();
                ClearRestLoadInfo(queue.RestLoadInfo);
            }
        }

        /// <summary>
        /// Keys are gathered first because removing from a Dictionary during foreach throws
        /// InvalidOperationException. With isCleanDontDestroy false, entries marked dontDestroy are
        /// kept.
        /// </summary>
        public void ClearManagedByTag(string tag, bool isCleanDontDestroy)
        {
            List<string> clearKeyList = new List<string>();
            ManageInfo curInfo;
            foreach (var pair in mManageDict)
            {
                curInfo = pair.Value;
                if (isCleanDontDestroy)
                {
                    if (curInfo.manageTag == tag)
                    {
                        clearKeyList.Add(pair.Key);
                    }
                }
                else
                {
                    if (curInfo.manageTag == tag && !curInfo.dontDestroy)
                    {
                        clearKeyList.Add(pair.Key);
                    }
                }
            }
            for (int i = 0; i < clearKeyList.Count; i++)
            {
                mManageDict.Remove(clearKeyList[i]);
            }
        }
        /// <summary>
        /// true empties the whole cache; false keeps only the dontDestroy entries.
        /// </summary>
        public void ClearAllManaged(bool isCleanDontDestroy = false)
        {
            if (isCleanDontDestroy)
            {
                mManageDict.Clear();
                return;
            }
            List<string> clearKeyList = new List<string>();
            ManageInfo curInfo;
            foreach (var pair in mManageDict)
            {
                curInfo = pair.Value;
                if (!curInfo.dontDestroy)
                {
                    clearKeyList.Add(pair.Key);
                }
            }
            for (int i = 0; i < clearKeyList.Count; i++)
            {
                mManageDict.Remove(clearKeyList[i]);
            }
        }
        /// <summary>
        /// Applies to both c and -(c+1); RoutineUpdate reads the flag every frame, also in the
        /// middle of a download.
        /// </summary>
        public void SetQueuePauseState(int category, bool isPause)
        {
            LoadInfoQueue queue = null;
            if (mLoadQueues.TryGetValue(category, out queue))
            {
                queue.IsPausing = isPause;
            }
            int category2 = -(category + 1);
            if (mLoadQueues.TryGetValue(category2, out queue))
            {
                queue.IsPausing = isPause;
            }
        }
        /// <summary>
        /// Runs for the lifetime of the Loader and takes one request per pass, waiting a frame
        /// while the queue is empty or paused. A request is answered from the managed cache when
        /// the types match. Otherwise it is loaded and decoded, then InvokeAll answers it and its
        /// parked duplicates.
        /// </summary>
        private IEnumerator RoutineUpdate(int category)
        {
            LoadInfoQueue queue;
            if (!mLoadQueues.TryGetValue(category, out queue))
            {
                Debug.LogError("!!! RoutineUpdate Error category = " + category);
                yield break;
            }
            while (true)
            {
                if (queue.Count() > 0 && !queue.IsPausing)
                {
                    var info = queue.Dequeue();
                    string url = info.Url;
                    ManageInfo @managed;
                    if (mManageDict.TryGetValue(url, out @managed))
                    {
                        // A cache hit with a different type gets no callback.
                        if (@managed.type == info.Type)
                        {
                            InvokeCallback(info.Callback, @managed.data, info.Param);
                        }
                    }
                    else
                    {
                        bool isOriginWWW = true;
                        object result = null;
                        byte[] theBytes = null;
                        if (mIsWebGL && url.IndexOf("http", StringComparison.OrdinalIgnoreCase) != 0)
                        {
                            byte[] bytes = File.ReadAllBytes(url);
                            if (info.IsSaveFile || info.NeedDecode || info.Type == WWWEnum.BYTES)
                            {
                                theBytes = bytes;
                            }
                            if (info.Type == WWWEnum.TEXT)
                            {
                                result = Encoding.UTF8.GetString(bytes);
                            }
                            else if (info.Type == WWWEnum.BYTES)
                            {
                                if (!info.NeedDecode)
                                {
                                    result = bytes;
                                }
                            }
                            else if (info.Type == WWWEnum.TEXTURE)
                            {
                                Debug.LogError("!!! Loader Unspoort load not encrypt local file TEXTURE: " + info.Url);
                            }
                            else if (info.Type == WWWEnum.ASSETBUNDLE)
                            {
                                if (!info.NeedDecode)
                                {
                                    result = AssetBundle.LoadFromMemory(bytes);
                                }
                            }
                            else if (info.Type == WWWEnum.MAIN_ASSET)
                            {
                                if (!info.NeedDecode)
                                {
                                    AssetBundle tempAssetBundle = AssetBundle.LoadFromMemory(bytes);
                                    String[] assetNames = tempAssetBundle != null ? tempAssetBundle.GetAllAssetNames() : null;
                                    if (assetNames != null && assetNames.Length > 0)
                                    {
                                        AssetBundleRequest request = tempAssetBundle.LoadAssetAsync(assetNames[0]);
                                        yield return request;
                                        result = request.asset;
                                    }
                                    if (tempAssetBundle != null) tempAssetBundle.Unload(false);
                                }
                            }
                            isOriginWWW = false;
                        }
                        // AssetBundleFromLocalFile skips WWW; the bundle is read from disk in the
                        // load step below.
                        if (isOriginWWW && !info.AssetBundleFromLocalFile)
                        {
                            // IsCancelled is reset here and read after the download, so only a
                            // cancel made during this download counts; CurrentWWWUrl names the
                            // download in progress.
                            queue.IsCancelled = false;
                            queue.CurrentWWWUrl = url;
                            WWW www = info.Form != null ? new WWW(url, info.Form) : new WWW(url);
                            while (!www.isDone)
                            {
                                // Pausing aborts the download immediately instead of letting it
                                // finish.
                                if (queue.IsPausing)
                                {
                                    www.Dispose();
                                    www = null;
                                    break;
                                }
                                yield return null;
                            }
                            queue.CurrentWWWUrl = null;
                            if (queue.IsPausing)
                            {
                                if (www != null) www.Dispose();
                                // A paused request is put back with Insert and retried after
                                // resume, unless it was cancelled meanwhile without
                                // ClearStillCallback; continue restarts the loop without any
                                // callback.
                                if (!queue.IsCancelled || info.ClearStillCallback) queue.Insert(info);
                                continue;
                            }
                            // A request cancelled while downloading is dropped without a callback
                            // unless ClearStillCallback is set.
                            if (queue.IsCancelled && !info.ClearStillCallback)
                            {
                                www.Dispose();
                                www = null;
                                continue;
                            }
                            if (!string.IsNullOrEmpty(www.error) || Is3GLoadFail(www, info, ref theBytes))
                            {
                                www.Dispose();
                                // Errors answer the request and all its parked duplicates with
                                // null.
                                InvokeAll(queue, info, null);
                                continue;
                            }
                            if (info.IsSaveFile || info.NeedDecode || info.Type == WWWEnum.BYTES)
                            {
                                if (theBytes == null)
                                {
                                    theBytes = www.bytes;
                                }
                            }
                            if (info.Type == WWWEnum.TEXT)
                            {
                                result = www.text;
                            }
                            else if (info.Type == WWWEnum.BYTES)
                            {
                                if (!info.NeedDecode)
                                {
                                    result = theBytes;
                                }
                            }
                            else if (info.Type == WWWEnum.TEXTURE)
                            {
                                if (!info.NeedDecode)
                                {
                                    result = www.texture;
                                }
                            }
                            else if (info.Type == WWWEnum.ASSETBUNDLE)
                            {
                                if (!info.NeedDecode)
                                {
                                    result = www.assetBundle;
                                }
                            }
                            else if (info.Type == WWWEnum.MAIN_ASSET)
                            {
                                if (!info.NeedDecode)
                                {
                                    AssetBundle tempAssetBundle = www.assetBundle;
                                    String[] assetNames = tempAssetBundle != null ? tempAssetBundle.GetAllAssetNames() : null;
                                    if (assetNames != null && assetNames.Length > 0)
                                    {
                                        AssetBundleRequest request = tempAssetBundle.LoadAssetAsync(assetNames[0]);
                                        yield return request;
                                        result = request.asset;
                                    }
                                    if (tempAssetBundle != null) tempAssetBundle.Unload(false);
                                }
                            }
                            www.Dispose();
                        }
                        if (info.IsSaveFile)
                        {
                            SaveFile(url, theBytes);
                        }
                        // Local-file bundles always go through the load step below, even without
                        // NeedDecode.
                        if (!info.NeedDecode && !info.AssetBundleFromLocalFile)
                        {
                            InvokeAll(queue, info, result);
                        }
                        else if (info.Type == WWWEnum.TEXT)
                        {
                            InvokeAll(queue, info, result);
                        }
                        else if (info.Type == WWWEnum.BYTES)
                        {
                            DecryptDataNoAlloc(theBytes);
                            result = theBytes;
                            InvokeAll(queue, info, result);
                        }
                        else if (info.Type == WWWEnum.ASSETBUNDLE || info.Type == WWWEnum.MAIN_ASSET || info.Type == WWWEnum.TEXTURE)
                        {
                            if (!info.AssetBundleFromLocalFile) DecryptDataNoAlloc(theBytes);
                            else if (url.IndexOf("file://", StringComparison.OrdinalIgnoreCase) == 0) { url = url.Substring(7); }
                            AssetBundleCreateRequest request = !info.AssetBundleFromLocalFile ? AssetBundle.LoadFromMemoryAsync(theBytes) : AssetBundle.LoadFromFileAsync(url);
                            yield return request;
                            AssetBundle assetBundle = request.assetBundle;
                            if (assetBundle == null)
                            {
                                Debug.LogError("!!! assetBundle error: " + info.Url);
                            }
                            if (info.Type == WWWEnum.ASSETBUNDLE)
                            {
                                result = assetBundle;
                                InvokeAll(queue, info, result);
                            }
                            else
                            {
                                if (assetBundle != null)
                                {
                                    AssetBundleRequest assetRequest = assetBundle.LoadAllAssetsAsync();
                                    yield return assetRequest;
                                    UnityEngine.Object[] asset = assetRequest.allAssets;
                                    if (asset != null && asset.Length > 0)
                                    {
                                        result = asset[0];
                                    }
                                    else
                                    {
                                        Debug.LogErrorFormat("assetBundle {0} has NO asset", info.Url);
                                    }
                                }
                                InvokeAll(queue, info, result);
                                if (assetBundle != null)
                                {
                                    assetBundle.Unload(false);
                                }
                            }
                        }
                        ProcessManagerTag(info, result);
                    }

                }
                else
                {
                    yield return null;
                }
            }
        }
        void ProcessManagerTag(LoadInfo info, object result)
        {
            if (!string.IsNullOrEmpty(info.ManageTag) && result != null)
            {
                ManageInfo manageInfo = new ManageInfo();
                manageInfo.manageTag = info.ManageTag;
                manageInfo.data = result;
                manageInfo.type = info.Type;
                manageInfo.dontDestroy = info.DontDestroy;
                string url = info.Url;
                if (info.IsSaveFile && url.IndexOf("http", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    url = mIsWebGL ? UrlToCachePath(url) : ("file://" + UrlToCachePath(url));
                }
                mManageDict[url] = manageInfo;
            }
        }
        /// <summary>
        /// The primary request is answered first, then each parked duplicate in arrival order, all
        /// with the same result; the parked list is then dropped.
        /// </summary>
        void InvokeAll(LoadInfoQueue queue, LoadInfo info, object result)
        {
            InvokeCallback(info.Callback, result, info.Param);
            string url = info.Url;
            List<LoadInfo> sameInfoList = null;
            if (queue.RestLoadInfo.TryGetValue(url, out sameInfoList))
            {
                foreach (LoadInfo restInfo in sameInfoList)
                {
                    InvokeCallback(restInfo.Callback, result, restInfo.Param);
                }
                sameInfoList.Clear();
                queue.RestLoadInfo.Remove(url);
            }
        }
        /// <summary>
        /// The queue is registered before StartCoroutine because the coroutine body runs up to its
        /// first yield inside that call and looks the queue up immediately. An exception makes this
        /// return false, and Load then returns null.
        /// </summary>
        private bool SpawnCoroutine(int category)
        {
            try
            {
                var nqueue = new LoadInfoQueue();
                mLoadQueues[category] = nqueue;
                StartCoroutine(RoutineUpdate(category));
                return true;
            }
            catch (System.Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Skipped when the callback's target or the param is a destroyed Unity object. Exceptions
        /// from the callback are logged by message only, so one failing callback does not stop
        /// InvokeAll from answering the rest.
        /// </summary>
        private void InvokeCallback(LoadCallback callback, object obj, object param)
        {
            try
            {
                if (callback != null)
                {
                    if (ShouldCallbackBeCalled(callback) && ShouldParamNotBeDestroyed(param))
                    {
                        callback(obj, param);
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError("!!! InvokeCallback " + e.Message);
            }
        }
        /// <summary>
        /// Either pins the request to the category where its URL is already queued, or, for an http
        /// URL with a saved file, points it at that file and turns off IsSaveFile so the file is
        /// not written again. Without a saved file, IsChangeCategory moves the request to the
        /// paired category, for example 1 to -2.
        /// </summary>
        void ProcessLocalExist(LoadInfo info, bool isHandled, int containCategory)
        {
            if (isHandled)
            {
                info.Category = containCategory;
            }
            else
            {
                string url = info.Url;
                if (url.IndexOf("http", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string localPath = UrlToCachePath(url);
                    if (File.Exists(localPath))
                    {
                        info.Url = mIsWebGL ? localPath : ("file://" + localPath);
                        info.IsSaveFile = false;
                    }
                    else
                    {
                        if (info.IsChangeCategory)
                        {
                            info.Category = -(info.Category + 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The cache path that SaveFile writes to and ProcessLocalExist checks for this URL.
        /// </summary>
        public string GetLocalPathFromUrl(string url)
        {
            string localPath = UrlToCachePath(url);
            return localPath; 
        }

        /// <summary>
        /// Non-http input maps to the save path plus the string's hash code; for http the path
        /// after the host is kept.
        /// </summary>
        private string UrlToCachePath(string url)
        {
            if (url.IndexOf("http", StringComparison.OrdinalIgnoreCase) != 0)
            {
                return mSavePath + url.GetHashCode();
            }
            try
            {
                // http://xxxx/yyyy 
                int index = url.IndexOf('/', 8) + 1;
                return mSavePath + url.Substring(index);
            }
            catch { }
            // Reached when IndexOf throws, as for a URL shorter than 8 characters such as "http".
            return mSavePath + url.GetHashCode();
        }
        /// <summary>
        /// True only when compareBytes is non-empty, no longer than originBytes and equal to its
        /// start; {1,2,3} starts with {1,2} but not with {2}.
        /// </summary>
        private bool IsByteStartWith(byte[] originBytes, byte[] compareBytes)
        {
            if (originBytes == null || compareBytes == null)
            {
                return false;
            }
            int originLength = originBytes.Length;
            int compareLength = compareBytes.Length;
            if (originLength == 0 || compareLength == 0)
            {
                return false;
            }
            if (compareLength <= originLength)
            {
                bool isEqual = true;
                for (int i = 0; i < compareLength; i++)
                {
                    if (originBytes[i] != compareBytes[i])
                    {
                        isEqual = false;
                        break;
                    }
                }
                return isEqual;
            }
            return false;
        }

        /// <summary>
        /// Applies only on a carrier data network and only to ASSETBUNDLE and MAIN_ASSET. There, a
        /// body that fails IsBytesValid counts as a failed load even though WWW reported no error.
        /// theBytes is filled by reference so the caller reuses the array.
        /// </summary>
        private bool Is3GLoadFail(WWW www, LoadInfo info, ref byte[] theBytes)
        {
            if (Application.internetReachability != NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                return false;
            }
            if (info.Type == WWWEnum.ASSETBUNDLE || info.Type == WWWEnum.MAIN_ASSET)
            {
                if (theBytes == null)
                {
                    theBytes = www.bytes;
                }
                if (!IsBytesValid(theBytes))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        /// <summary>
        /// Accepts when the leading bytes each differ from AssetBundleOriginBytes by the same
        /// amount, so an exact header and a constant-shifted one both pass. If byte 0 is 3 above
        /// the reference, bytes 1 to 4 must each be 3 above theirs; shorter input fails.
        /// </summary>
        private bool IsBytesValid(byte[] theBytes)
        {
            int theLen = AssetBundleOriginBytes.Length;
            if (theBytes.Length < theLen)
            {
                return false;
            }
            int offset = theBytes[0] - AssetBundleOriginBytes[0];
            for (int i = 1; i < theLen; i++)
            {
                if (theBytes[i] - AssetBundleOriginBytes[i] != offset)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Creates the directory part first; the trailing slash from Init guarantees filePath
        /// contains a '/'. On WebGL the page's JavaScript function SyncFiles is then called through
        /// Application.ExternalCall.
        /// </summary>
        private void SaveFile(string url, byte[] bytes)
        {
            string filePath = UrlToCachePath(url);
            string dirPath = filePath.Substring(0, filePath.LastIndexOf('/'));
            if (!Directory.Exists(dirPath))
            {
                Directory.CreateDirectory(dirPath);
            }
            File.WriteAllBytes(filePath, bytes);
            if (mIsWebGL)
            {
                Application.ExternalCall("SyncFiles");
            }
        }
        /// <summary>
        /// Static methods always qualify; an instance callback needs a target that is neither null
        /// nor a destroyed Unity object, which compares equal to null.
        /// </summary>
        private bool ShouldCallbackBeCalled(LoadCallback callback)
        {
            if (callback.Method.IsStatic || (callback.Target != null && !callback.Target.Equals(null)))
            {
                return true;
            }
			return false;
		}
        /// <summary>
        /// Only a destroyed Unity object blocks the callback; any other param, null included,
        /// passes.
        /// </summary>
        private bool ShouldParamNotBeDestroyed(object param)
        {
            if (param is UnityEngine.Object)
            {
                UnityEngine.Object temp = param as UnityEngine.Object;
				if (temp.Equals(null))
                {
                    return false;
                }
            }
            return true;
        }
        /// <summary>
        /// Works in place on at most the first 4096 bytes. Input needs at least 5 bytes, since seek
        /// comes from input[4] and the constant key before any byte changes. Byte i is lowered by
        /// (i &gt;&gt; 9) + seek, wrapping modulo 256, so the amount grows by one every 512 bytes:
        /// 0-511 lose seek, 512-1023 lose seek + 1, up to 3584-4095 losing seek + 7.
        /// </summary>
        public static void DecryptDataNoAlloc(byte[] input)
        {
            byte key = 121;
            int seek = input[4] - key;
            int length = Mathf.Min(input.Length, 1024 * 4);
            for (int i = length - 1; i >= 0; i--)
            {
                int c = ((i >> 9) + seek);
                input[i] = (byte)(input[i] - c);
            }
        }
        #region class
        /// <summary>
        /// A cached result is reused only for a request of the same type; dontDestroy protects the
        /// entry from the Clear methods unless they are told to clean such entries.
        /// </summary>
        class ManageInfo
        {
            public string manageTag;
            public object data;
            public WWWEnum type;
            public bool dontDestroy;
        }
        #endregion
    }
}
