using UnityEngine;

public class OverlapTester
{
    /// <summary>
    /// The touch point's origin is the bottom left and the GUI rectangle's the top left, so the
    /// point's y is flipped by height first.
    /// </summary>
    public static bool pointInRectangle(Rect rect, Vector2 point, float height)
    {
        float y = height - point.y;
        return point.x >= rect.x && point.x <= rect.x + rect.width && y >= rect.y && y <= rect.y + rect.height;
    }
}
