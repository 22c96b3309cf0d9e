/*
 * TweenAction names what a tween changes (position, scale, rotation, alpha, path, sprite frame or
 * callback); TweenType names its timing curve.
 */
namespace MonoStrap.UI
{
    public enum TweenAction
    {
        MoveX,
        MoveY,
        Move,
        ScaleX,
        ScaleY,
        Scale,
        Rotate,
        Alpha,
        MoveSpline,
        MoveBezier,
        MoveCircle,
        SpriteAnimation,
        Callback
    }

    public enum TweenType
    {
        Linear,
        Once,
        PinPong,
        Clamp,
        EaseInQuad,
        EaseOutQuad
    }
}
