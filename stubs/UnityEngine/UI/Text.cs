// Stand-in for UnityEngine.UI.Text: keeps the string and font it is given.
namespace UnityEngine.UI
{
    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = string.Empty;
        public Font font { get; set; }
    }
}
