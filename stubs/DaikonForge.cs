// Stand-in for the Daikon Forge GUI library: controls that hold the state the scripts set and read.
// A click on a control that is active, visible and enabled raises its Click event (what the
// scene's event bindings hook) and calls OnClick(control, args) on the scripts of its object.
// Missing art: every sprite comes from a blank placeholder atlas entry.
using UnityEngine;

public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);

public class dfMouseEventArgs
{
    public dfControl Source;
}

public class dfControl : MonoBehaviour
{
    public bool IsVisible = true;
    public bool IsEnabled = true;
    public Vector3 RelativePosition;
    public int ZOrder;
    public Color32 Color = new Color32(255, 255, 255, 255);
    public Vector2 Size;

    public event MouseEventHandler Click;

    /// <summary>A click from the player; false when the control can't take it.</summary>
    public bool DoClick()
    {
        if (!gameObject.activeInHierarchy || !IsVisible || !IsEnabled) return false;
        dfMouseEventArgs args = new dfMouseEventArgs { Source = this };
        Click?.Invoke(this, args);
        Engine.Send(gameObject, "OnClick", this, args);
        return true;
    }
}

public class dfLabel : dfControl
{
    public string Text = string.Empty;
}

public class dfButton : dfControl
{
    public string Text = string.Empty;
}

public class dfTextbox : dfControl
{
    public string Text = string.Empty;
}

public class dfPanel : dfControl { }

public class dfSprite : dfControl
{
    public string SpriteName = string.Empty;
    public float FillAmount = 1f;

    /// <summary>The atlas entry of SpriteName: a blank 32x32 placeholder.</summary>
    public dfSpriteInfo SpriteInfo => new dfSpriteInfo { sizeInPixels = new Vector2(32, 32) };
}

public class dfSpriteInfo
{
    public Vector2 sizeInPixels;
}

public class dfTabstrip : dfControl
{
    public int SelectedIndex;
}

public class dfTabContainer : dfControl
{
    public int SelectedIndex;
}
