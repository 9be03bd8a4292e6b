// Stand-in for the LeanTouch package: a finger's movement and the finger events, which the host
// raises from its input.
using System;
using UnityEngine;

namespace Lean.Touch
{
    public class LeanFinger
    {
        public Vector2 DeltaScreenPosition;
        public Vector2 SwipeDelta;
    }

    public static class LeanTouch
    {
        public static Action<LeanFinger> OnFingerSwipe;
        // Every frame that a finger is down.
        public static Action<LeanFinger> OnFingerSet;
        public static Action<LeanFinger> OnFingerUp;
    }
}
