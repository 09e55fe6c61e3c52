// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: the base of the drawn UI elements, keeping their color.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
