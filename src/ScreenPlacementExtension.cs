/*
 * Extension methods that move a GameObject or a Transform to one of nine screen anchors. Every
 * overload passes the work to DoScreenPlacement, using Camera.main when no camera is given and a
 * zero offset when no offset is given. The anchor becomes a screen point in pixels, the offset
 * moves it in from the edges, and the camera turns that point back into a world position at the
 * target's current depth.
 */
using UnityEngine;
public static class ScreenPlacementExtension
{
    /// <summary>
    /// The overloads differ only in their defaults; Camera.main is read each time one is called.
    /// </summary>
    public static void ScreenPlacement(this GameObject target, ScreenPosition position)
    {
        target.transform.DoScreenPlacement(position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Camera renderingCamera)
    {
        target.transform.DoScreenPlacement(position, Vector2.zero, renderingCamera);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this GameObject target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        target.transform.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position)
    {
        target.DoScreenPlacement(position, Vector2.zero, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Camera renderingCamera)
    {
        target.DoScreenPlacement(position, Vector2.zero, renderingCamera);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge)
    {
        target.DoScreenPlacement(position, pixelsFromEdge, Camera.main);
    }
    public static void ScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        target.DoScreenPlacement(position, pixelsFromEdge, renderingCamera);
    }

    /// <summary>
    /// Replaces all three world coordinates of the target.
    /// </summary>
    private static void DoScreenPlacement(this Transform target, ScreenPosition position, Vector2 pixelsFromEdge, Camera renderingCamera)
    {
        Vector3 moveTo = Vector3.zero;
        // Depth is the world-Z gap from the camera to the target. It works as a view depth when
        // the camera looks along +Z; for example, a camera at z -10 and a target at z 0 give 10.
        float zDepth = -renderingCamera.transform.position.z + target.position.z;
        switch (position)
        {
            case ScreenPosition.UpperLeft:
                // Screen Y grows upward, so top anchors subtract the offset from Screen.height; a
                // height of 1080 with offset y 20 gives 1060.
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.UpperMiddle:
                // Screen.width / 2 is integer division, so an odd width rounds down: 1081 gives
                // 540. A positive offset x moves middle anchors to the right.
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.UpperRight:
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height - pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.Left:
                // Vertical-middle anchors subtract offset y, so a positive y moves the point down.
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.Middle:
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.Right:
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, Screen.height / 2 - pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.LowerLeft:
                // Lower anchors use offset y directly as the number of pixels above the bottom
                // edge.
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(pixelsFromEdge.x, pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.LowerMiddle:
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2 + pixelsFromEdge.x, pixelsFromEdge.y, zDepth));
                break;
            case ScreenPosition.LowerRight:
                // Right anchors subtract offset x from Screen.width, so a positive x moves the
                // point inward.
                moveTo = renderingCamera.ScreenToWorldPoint(new Vector3(Screen.width - pixelsFromEdge.x, pixelsFromEdge.y, zDepth));
                break;
        }
        // A value that matches no case leaves moveTo at zero and moves the target to the world
        // origin.
        target.position = moveTo;
    }
}
