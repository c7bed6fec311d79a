// Stand-in for Unity's standard image effects on cameras: they keep their settings and draw nothing.

public class BlurEffect : UnityEngine.MonoBehaviour
{
    public int iterations = 3;
    public float blurSpread = 0.6f;
}

public class GrayscaleEffect : UnityEngine.MonoBehaviour
{
    public float rampOffset;
}
