using System;

/// <summary>
/// Carries the mouse interaction kind, fixed at construction and read-only afterward, to
/// MouseEventHandler listeners.
/// </summary>
public class MouseEventArgs : EventArgs
{
    // Instance values.
    private MouseInteraction type;
    public MouseEventArgs(MouseInteraction type)
    {
        this.type = type;
    }

    public MouseInteraction Type
    {
        get { return type; }
    }
}
