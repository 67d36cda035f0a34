// Stand-in for the Input.Touches gesture plug-in: the static events the ball listens to, raised by
// the host from typed input instead of from a touch screen.
using System;
using UnityEngine;

public class SwipeInfo
{
    public Vector2 startPoint;
    public Vector2 endPoint;

    public SwipeInfo(Vector2 startPoint, Vector2 endPoint)
    {
        this.startPoint = startPoint;
        this.endPoint = endPoint;
    }
}

public class DragInfo
{
    public Vector2 pos;
}

public static class Gesture
{
    public static event Action<Vector2> onMouse1DownE;
    public static event Action<Vector2> onTouchDownE;
    public static event Action<DragInfo> onDraggingStartE;
    public static event Action<DragInfo> onDraggingEndE;
    public static event Action<SwipeInfo> onSwipingE;
    public static event Action<SwipeInfo> onSwipeEndE;

    public static void TouchDown(Vector2 pos)
    {
        if (onTouchDownE != null)
        {
            onTouchDownE(pos);
        }
    }

    public static void Swiping(SwipeInfo swipe)
    {
        if (onSwipingE != null)
        {
            onSwipingE(swipe);
        }
    }

    public static void SwipeEnd(SwipeInfo swipe)
    {
        if (onSwipeEndE != null)
        {
            onSwipeEndE(swipe);
        }
    }
}
