// Stand-in for EasyTouch's EasyTouch class: the gesture events the game subscribes to, raised by the host.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    /// <summary>
    /// The real EasyTouch is a MonoBehaviour that detects gestures itself and also raises taps,
    /// swipes, pinches, twists and more; here only these six events exist, and only the Raise
    /// methods fire them.
    /// </summary>
    public static class EasyTouch
    {
        public enum SwipeDirection { None, Left, Right, Up, Down, UpLeft, UpRight, DownLeft, DownRight, Other, All }

        public delegate void TouchStartHandler(Gesture gesture);
        public delegate void TouchDownHandler(Gesture gesture);
        public delegate void TouchUpHandler(Gesture gesture);
        public delegate void DragStartHandler(Gesture gesture);
        public delegate void DragHandler(Gesture gesture);
        public delegate void DragEndHandler(Gesture gesture);

        public static event TouchStartHandler On_TouchStart;
        public static event TouchDownHandler On_TouchDown;
        public static event TouchUpHandler On_TouchUp;
        public static event DragStartHandler On_DragStart;
        public static event DragHandler On_Drag;
        public static event DragEndHandler On_DragEnd;

        static EasyTouch() => Host.HostReset += Clear;
        static void Clear()
        {
            On_TouchStart = null; On_TouchDown = null; On_TouchUp = null;
            On_DragStart = null; On_Drag = null; On_DragEnd = null;
        }

        // Host-only: what the touch device and EasyTouch's gesture detection report.
        public static void RaiseTouchStart(Gesture g) => On_TouchStart?.Invoke(g);
        public static void RaiseTouchDown(Gesture g) => On_TouchDown?.Invoke(g);
        public static void RaiseTouchUp(Gesture g) => On_TouchUp?.Invoke(g);
        public static void RaiseDragStart(Gesture g) => On_DragStart?.Invoke(g);
        public static void RaiseDrag(Gesture g) => On_Drag?.Invoke(g);
        public static void RaiseDragEnd(Gesture g) => On_DragEnd?.Invoke(g);
    }
}
