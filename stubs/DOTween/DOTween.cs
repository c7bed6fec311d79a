// Stand-in for the DOTween plug-in (namespace DG.Tweening): tweens reach their end value at once and call their callbacks.
namespace DG.Tweening
{
    public static class DOTween
    {
    }
}
