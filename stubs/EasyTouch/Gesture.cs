// Stand-in for EasyTouch's Gesture: the touch data the host fills before raising an EasyTouch event.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public float actionTime;
        public GameObject pickedObject;
        public EasyTouch.SwipeDirection swipe;
        public float swipeLength;
        public Vector2 swipeVector;

        public float GetSwipeOrDragAngle() => Mathf.Atan2(swipeVector.normalized.y, swipeVector.normalized.x) * Mathf.Rad2Deg;

        public Vector3 GetTouchToWorldPoint(float z)
        {
            var cam = Camera.main;
            return cam != null ? cam.ScreenToWorldPoint(new Vector3(position.x, position.y, z)) : Vector3.zero;
        }
    }
}
