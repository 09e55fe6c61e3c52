// Stand-in for UnityEngine.Input: keys, buttons, axes, mouse and acceleration as the host sets them.
namespace UnityEngine
{
    public enum KeyCode { None, H }

    public struct AccelerationEvent
    {
        public Vector3 acceleration;
        public float deltaTime;
    }

    public static class Input
    {
        static string Name(KeyCode key) => key.ToString().ToLowerInvariant();
        public static bool GetKey(string name) => Host.held.Contains(name.ToLowerInvariant());
        public static bool GetKey(KeyCode key) => GetKey(Name(key));
        public static bool GetKeyDown(string name) => Host.down.Contains(name.ToLowerInvariant());
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(Name(key));
        public static bool GetKeyUp(string name) => Host.up.Contains(name.ToLowerInvariant());
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(Name(key));
        public static bool GetButton(string name) => GetKey(name);
        public static bool GetButtonDown(string name) => GetKeyDown(name);
        public static bool GetButtonUp(string name) => GetKeyUp(name);
        /// <summary>
        /// An axis name the host has not set gives 0 here, whereas Unity throws an
        /// ArgumentException for an axis that is not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string name) => Host.axes.TryGetValue(name, out var v) ? v : 0f;
        public static float GetAxisRaw(string name) => Mathf.Round(GetAxis(name));
        public static bool GetMouseButton(int button) => GetKey("mouse " + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp("mouse " + button);
        public static Vector3 mousePosition => Host.MousePosition;
        public static int accelerationEventCount => Host.accelerations.Count;
        public static AccelerationEvent[] accelerationEvents => Host.accelerations.ToArray();
        public static AccelerationEvent GetAccelerationEvent(int index) => Host.accelerations[index];
    }
}
