// Stand-in for UnityEngine.CanvasGroup: keeps whether it blocks raycasts.
namespace UnityEngine
{
    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }
}
