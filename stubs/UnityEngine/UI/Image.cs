// Stand-in for UnityEngine.UI.Image: keeps its sprite and fill amount (clamped to 0..1).
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        float fill = 1f;
        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}
