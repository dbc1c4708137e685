/// <summary>
/// Holds the "none" motion equations.
/// </summary>
// equations t=time in, b=begin, c=change==end-begin, d=duration
public class None
{
    public None()
    {
    }
    /// <summary>
    /// All four "none" curves are the same straight line: t=0.5, b=0, c=10, d=1 gives 5. d must not
    /// be zero.
    /// </summary>
    public static float easeNone(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
    public static float easeIn(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
    public static float easeOut(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        return c * t / d + b;
    }
}

/// <summary>
/// Holds the "regular" motion equations.
/// </summary>
// equations t=time in, b=begin, c=change==end-begin, d=duration
public class Regular
{
    public Regular()
    {
    }
    public static float easeIn(float t, float b, float c, float d)
    {
        // t is reused as the progress t/d in 0..1, so the result climbs quadratically: t=0.5, d=1,
        // c=10 gives 2.5.
        return c * (t /= d) * t + b;
    }
    public static float easeOut(float t, float b, float c, float d)
    {
        return -c * (t /= d) * (t - 2) + b;
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        // Here t is rescaled to 0..2, and values below 1 are the first half of the motion.
        if ((t /= d / 2) < 1) return c / 2 * t * t + b;
        return -c / 2 * ((--t) * (t - 2) - 1) + b;
    }
}

/// <summary>
/// Holds the "strong" motion equations.
/// </summary>
// equations t=time in, b=begin, c=change==end-begin, d=duration
public class Strong
{
    public Strong()
    {
    }
    public static float easeIn(float t, float b, float c, float d)
    {
        // This is a fifth power of the progress, so nearly all of the change comes late.
        return c * (t /= d) * t * t * t * t + b;
    }
    public static float easeOut(float t, float b, float c, float d)
    {
        // t is shifted to -1..0, so the curve starts fast and settles at b+c.
        return c * ((t = t / d - 1) * t * t * t * t + 1) + b;
    }
    public static float easeInOut(float t, float b, float c, float d)
    {
        if ((t /= d / 2) < 1) return c / 2 * t * t * t * t * t + b;
        return c / 2 * ((t -= 2) * t * t * t * t + 2) + b;
    }
}
