/*
 * Applies a sorting layer and a render queue to the Renderer on the same object. This happens at
 * Start when mInitData is set, and again whenever mUpdate is set to true.
 */
using UnityEngine;

public class SortingLayerController : MonoBehaviour {

    //不要修改这话里的内容,由于新手引导用到了，兼容问题。所有处理渲染顺序的特效都使用此脚本。
    public bool mUpdate = false;
    Renderer mRend;
    public string mLayer = "default";
    public int mRenderQueue = 3000;
    public bool mInitData = true;

    void Start()
    {
        if (mInitData)
        {
            Init();
        }
    }
    void Update()
    {
        if (mUpdate)
        {
            // Cleared first, so each request applies the settings once.
            mUpdate = false;
            Init();
        }
    }

    void Init()
    {
        if (mRend == null)
        {
            mRend = GetComponent<Renderer>();
        }
        if (mRend != null)
        {
            mRend.sortingLayerName = mLayer;
            if (mRend.sharedMaterial != null)
            {
                // Writes to the shared material, so every renderer using it gets this queue.
                mRend.sharedMaterial.renderQueue = mRenderQueue;
            }
        }
    }

    /// <summary>
    /// Stores the queue, so a later Init keeps it.
    /// </summary>
    public void SetRenderQueue(int renderQueue)
    {
        mRenderQueue = renderQueue;
        if (mRend == null)
        {
            mRend = GetComponent<Renderer>();
        }
        if ((mRend != null) && (mRend.sharedMaterial != null))
        {
            mRend.sharedMaterial.renderQueue = renderQueue;
        }
    }

    /// <summary>
    /// The layer is not stored in mLayer, so an Init triggered afterwards restores mLayer.
    /// </summary>
    public void SetRenderLayer(string layer)
    {
        if (mRend == null)
        {
            mRend = GetComponent<Renderer>();
        }
        if (mRend != null)
        {
            mRend.sortingLayerName = layer;
        }
    }
}
