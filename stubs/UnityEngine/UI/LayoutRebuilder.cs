// Stand-in for UnityEngine.UI.LayoutRebuilder: no layout is computed here, so a forced rebuild does nothing.
namespace UnityEngine.UI
{
    public class LayoutRebuilder
    {
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
