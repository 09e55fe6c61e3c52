// Stand-in for UnityEngine.Canvas: keeps its sorting order; nothing is drawn, so forcing an update does nothing.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
        public static void ForceUpdateCanvases() { }
    }
}
