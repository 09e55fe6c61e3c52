// Stand-in for UnityEngine.EventSystems.EventSystem: the enabled event systems, the first being current; no raycasting.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        static readonly List<EventSystem> systems = new List<EventSystem>();
        static EventSystem() { Host.HostReset += systems.Clear; }

        public static EventSystem current
        {
            get => systems.Count > 0 ? systems[0] : null;
            // Unlike Unity, a system not yet listed is inserted, with no error.
            set { systems.Remove(value); if (value != null) systems.Insert(0, value); }
        }

        void OnEnable() { if (!systems.Contains(this)) systems.Add(this); }
        void OnDisable() => systems.Remove(this);
    }
}
