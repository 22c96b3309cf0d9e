/*
 * Animation steps in declaration order: three star appearances, three star falls, level progress,
 * then the end.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using MonoStrap.UI;
using Draronor;
using Draronor.IntervalTimers;




namespace WordSearch.Screens
{
    public enum AnimState
    {
        FirstStar,
        SecondStar,
        ThirdStar,
        FirstStarFall,
        SecondStarFall,
        ThirdStarFall,
        LevelProgress,
        EndAnimation
    }
}
