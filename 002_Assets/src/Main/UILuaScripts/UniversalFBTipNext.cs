/*
 * Sets up and plays an effect made of three UniversalFBTipAnimTexture pieces plus a particle
 * object. Awake loads the textures into each piece's list, Start shows the particles and starts
 * Anim2, which itself starts Anim3 on its frame 3, and Update pins every particle's render queue
 * to 3003 each frame.
 */
using ZalvaNo;
using UnityEngine;

public class UniversalFBTipNext : MonoBehaviour
{
    public GameObject Partycle;
    public UniversalFBTipAnimTexture Anim1;
    public UniversalFBTipAnimTexture Anim2;
    public UniversalFBTipAnimTexture Anim3;
    public ParticleRenderQ mRD;

    public int AnimCount = 1;

    void Awake()
    {
        // The lists are filled in Awake so they are ready before Start calls StartAnim, which
        // reads them.
        Anim1.AllTexture.Add(Global.TextAssetToTexture("tongguan/guang/0"));
        Anim2.AllTexture.Add(Global.TextAssetToTexture("tongguan/logo/0"));
        Anim2.AllTexture.Add(Global.TextAssetToTexture("tongguan/logo/1"));
        Anim2.AllTexture.Add(Global.TextAssetToTexture("tongguan/logo/2"));
        Anim2.AllTexture.Add(Global.TextAssetToTexture("tongguan/logo/3"));
        Anim2.AllTexture.Add(Global.TextAssetToTexture("tongguan/logo/4")); 
        Anim3.AllTexture.Add(Global.TextAssetToTexture("tongguan/lizi/0"));
        Anim3.AllTexture.Add(Global.TextAssetToTexture("tongguan/lizi/1"));
        Anim3.AllTexture.Add(Global.TextAssetToTexture("tongguan/lizi/2"));
        Anim3.AllTexture.Add(Global.TextAssetToTexture("tongguan/lizi/3"));
    }
    void Start()
    {
        Partycle.SetActive(false);
        ShowPanel();
    }

    private int depth = 3003;
    private void Update()
    {
        foreach (SortingLayerController sc in mRD.AllParticle)
        {
            // Only queues that differ are reset and marked with mUpdate.
            if (sc.mRenderQueue != depth)
            {
                sc.mRenderQueue = depth;
                sc.mUpdate = true;
            }
        }
    }

    void OnDestroy()
    {
    }

    private void ShowPanel()
    {
        Anim2.StartAnim();
        Partycle.SetActive(true);
        mRD.SetRenderQ(depth);
    }
}
