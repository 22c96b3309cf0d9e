/*
 * Eight straight grid directions; trie scanning loops through LeftDown, so it stays last.
 */
namespace GameCore
{
    public enum GridDirection
    {
        Right,
        Left,
        Up,
        Down,
        RightUp,
        RightDown,
        LeftUp,
        LeftDown
    }
}
