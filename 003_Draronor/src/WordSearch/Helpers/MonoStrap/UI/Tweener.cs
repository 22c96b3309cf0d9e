namespace WordSearch.Helpers.MonoStrap.UI
{
    /// <summary>
    /// The name the WordSearch screens use for MonoStrap.UI.Tweener; both names drive the same
    /// static tween pool.
    /// </summary>
    public class Tweener : global::MonoStrap.UI.Tweener
    {
    }
}
