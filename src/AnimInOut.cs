/*
 * Animates the scale, position, color and rotation of a GuiObject, either one of them or all four
 * as chosen by Type. value and start() come from GuiAnimation. GuiAnimation_In and
 * GuiAnimation_Out copy the In and Out settings into the private start and end fields, in opposite
 * directions, and then start the motion. GuiAnimation_Update then writes each selected property as
 * a blend of its start and end at the current value. GuiAnimation_Reset sets the resting state
 * before any motion.
 */
using System;

public class AnimInOut : GuiAnimation
{
    public AnimationTypes Type;
    public int ID;
    public UnityEngine.Vector2 InPosition = new UnityEngine.Vector2(0f, 0f);
    public UnityEngine.Vector2 OutPosition = new UnityEngine.Vector2(0f, 0f);
    public UnityEngine.Vector2 InScale = new UnityEngine.Vector2(0f, 0f);
    public UnityEngine.Vector2 OutScale = new UnityEngine.Vector2(0f, 0f);
    public UnityEngine.Color InColor = UnityEngine.Color.white;
    public UnityEngine.Color OutColor = UnityEngine.Color.white;
    public float InAngle = 0f;
    public float OutAngle = 0f;

    private float xScaleStart;
    private float xScaleEnd;
    private float yScaleStart;
    private float yScaleEnd;
    private UnityEngine.Vector2 positionStart;
    private UnityEngine.Vector2 positionEnd;
    private UnityEngine.Color startColor;
    private UnityEngine.Color endColor;
    private float startAngle;
    private float endAngle;

    public enum AnimationTypes
    {
        Scale,
        Position,
        Color,
        Rotation,
        All
    };

    public override void GuiAnimation_Awake()
    {
        GuiAnimation_Reset();
    }

    /// <summary>
    /// Only the fields for the selected Type change. Scale and position get equal start and end, so
    /// they hold at OutScale and InPosition. Color and angle get different ends, so they still
    /// follow value.
    /// </summary>
    public override void GuiAnimation_Reset()
    {
        if (Type == AnimationTypes.Scale || Type == AnimationTypes.All)
        {
            xScaleEnd = xScaleStart = OutScale.x;
            yScaleEnd = yScaleStart = OutScale.y;
        }

        if (Type == AnimationTypes.Position || Type == AnimationTypes.All)
        {
            positionEnd = positionStart = InPosition;
        }

        if (Type == AnimationTypes.Color || Type == AnimationTypes.All)
        {
            startColor = InColor;
            endColor = OutColor;
        }

        if (Type == AnimationTypes.Rotation || Type == AnimationTypes.All)
        {
            startAngle = InAngle;
            endAngle = OutAngle;
        }
    }

    public override void GuiAnimation_Update()
    {
        if (Type == AnimationTypes.Scale || Type == AnimationTypes.All)
        {
            DoScale();
        }

        if (Type == AnimationTypes.Position || Type == AnimationTypes.All)
        {
            DoPosition();
        }

        if (Type == AnimationTypes.Color || Type == AnimationTypes.All)
        {
            DoColor();
        }

        if (Type == AnimationTypes.Rotation || Type == AnimationTypes.All)
        {
            DoRotation();
        }
    }

    /// <summary>
    /// sX and sY blend the scale factor from start to end. Each object is resized from its base
    /// size and moved so that its base position plus base_pivot stays fixed. Example: base_x 100,
    /// base_pivot.x 50 and sX 0.5 give x = 150 - 25 = 125 and width = base_width × 0.5, and 125 +
    /// 50 × 0.5 is still 150.
    /// </summary>
    private void DoScale()
    {
        // Escala os parents/childrens
        float sX = xScaleStart + value * (xScaleEnd - xScaleStart);
        float sY = yScaleStart + value * (yScaleEnd - yScaleStart);

        // Escala o container
        m_GuiObject.x = (int)(m_GuiObject.base_x + m_GuiObject.base_pivot.x);
        m_GuiObject.x -= (int)(m_GuiObject.base_pivot.x * sX);
        m_GuiObject.y = (int)(m_GuiObject.base_y + m_GuiObject.base_pivot.y);
        m_GuiObject.y -= (int)(m_GuiObject.base_pivot.y * sY);

        m_GuiObject.width = (int)(m_GuiObject.base_width * sX);
        m_GuiObject.height = (int)(m_GuiObject.base_height * sY);

        // Children are scaled by the same factors, each around its own pivot, so a container keeps
        // its contents in proportion.
        if (IsContainer())
        {
            // Escala o conteúdo
            foreach (GuiObject obj in m_Container.Children)
            {
                obj.x = (int)(obj.base_x + obj.base_pivot.x);
                obj.x -= (int)(obj.base_pivot.x * sX);
                obj.y = (int)(obj.base_y + obj.base_pivot.y);
                obj.y -= (int)(obj.base_pivot.y * sY);

                obj.width = (int)(obj.base_width * sX);
                obj.height = (int)(obj.base_height * sY);
            }
        }
    }

    private void DoPosition()
    {
        if (Type == AnimationTypes.Position || Type == AnimationTypes.All)
        {
            m_GuiObject.x = (int)UnityEngine.Mathf.Lerp(positionStart.x, positionEnd.x, value);
            m_GuiObject.y = (int)UnityEngine.Mathf.Lerp(positionStart.y, positionEnd.y, value);
        }
    }

    /// <summary>
    /// Visibility is judged from the alpha already on the object, left by the previous write,
    /// before this frame's blend is applied. Alpha below 0.05 hides the object.
    /// </summary>
    private void DoColor()
    {
        // This conditions prevent color delay
        if (m_GuiObject.color.a < 0.05f)
            m_GuiObject.visible = false;
        else
            m_GuiObject.visible = true;

        m_GuiObject.color = UnityEngine.Color.Lerp(startColor, endColor, value);
    }

    private void DoRotation()
    {
        m_GuiObject.rotation = UnityEngine.Mathf.Lerp(startAngle, endAngle, value);
    }

    /// <summary>
    /// Scale runs from OutScale to InScale, while color, position and angle run from their In
    /// values to their Out values. All fields are set whatever Type is, but only the selected ones
    /// are applied in update.
    /// </summary>
    public override void GuiAnimation_In()
    {
        xScaleStart = OutScale.x;
        yScaleStart = OutScale.y;
        xScaleEnd = InScale.x;
        yScaleEnd = InScale.y;
        startColor = InColor;
        endColor = OutColor;
        positionStart = InPosition;
        positionEnd = OutPosition;
        startAngle = InAngle;
        endAngle = OutAngle;
        start();
    }

    /// <summary>
    /// Mirrors GuiAnimation_In exactly, so an Out after a full In retraces the same path backward.
    /// </summary>
    public override void GuiAnimation_Out()
    {
        xScaleStart = InScale.x;
        yScaleStart = InScale.y;
        xScaleEnd = OutScale.x;
        yScaleEnd = OutScale.y;
        startColor = OutColor;
        endColor = InColor;
        positionStart = OutPosition;
        positionEnd = InPosition;
        startAngle = OutAngle;
        endAngle = InAngle;
        start();
    }
}
