#pragma warning disable
#if UNITY_EDITOR
using UnityEditor;
#endif
using UnityEngine;
#pragma warning restore
public enum MouseInteraction
{
    Nothing,
    MouseDown,
    MouseUp,
    MouseOver,
    MouseOut,
    DragOut,
    DragOver
}
