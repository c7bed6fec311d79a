// Stand-in for the Unity engine: asset bundles. A bundle keeps its bytes; no Unity bundle format is read here,
// so a bundle holds no assets.
using System;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        internal byte[] m_Bytes;

        /// <summary>
        /// Any non-null bytes give a bundle here. Unity returns null for data that is not a valid
        /// bundle.
        /// </summary>
        public static AssetBundle LoadFromMemory(byte[] binary) { return binary == null ? null : new AssetBundle { m_Bytes = binary }; }
        public static AssetBundle LoadFromFile(string path) { return System.IO.File.Exists(path) ? new AssetBundle { m_Bytes = System.IO.File.ReadAllBytes(path), name = path } : null; }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest { m_Bundle = LoadFromMemory(binary) }; }
        public static AssetBundleCreateRequest LoadFromFileAsync(string path) { return new AssetBundleCreateRequest { m_Bundle = LoadFromFile(path) }; }
        [Obsolete] public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return LoadFromMemory(binary); }

        public string[] GetAllAssetNames() { return new string[0]; }
        public bool Contains(string name) { return false; }
        public Object LoadAsset(string name) { return null; }
        public Object LoadAsset(string name, Type type) { return null; }
        public T LoadAsset<T>(string name) where T : Object { return null; }
        public Object[] LoadAllAssets() { return new Object[0]; }
        public AssetBundleRequest LoadAssetAsync(string name) { return new AssetBundleRequest(); }
        public AssetBundleRequest LoadAssetAsync(string name, Type type) { return new AssetBundleRequest(); }
        public AssetBundleRequest LoadAllAssetsAsync() { return new AssetBundleRequest(); }
        [Obsolete] public Object mainAsset { get { return null; } }
        public void Unload(bool unloadAllLoadedObjects) { }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        internal AssetBundle m_Bundle;
        /// <summary>
        /// Done at once here, since isDone is always true. Unity may take several frames.
        /// </summary>
        public AssetBundle assetBundle { get { return m_Bundle; } }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get { return null; } }
        public Object[] allAssets { get { return new Object[0]; } }
    }
}
