/*
 * The screens under WordSearch reach the shared tween pool through this name. All members are
 * the static ones of MonoStrap.UI.Tweener, so both names drive the same pool, which GameModelUI
 * sets up with Tweener.Init().
 */
namespace WordSearch.Helpers.MonoStrap.UI
{
    public class Tweener : global::MonoStrap.UI.Tweener
    {
    }
}
