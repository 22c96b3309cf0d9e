/*
 * Shared value sets for game settings, text layout, button state, sign-in state, asset load timing
 * and screen transitions; DifficultyMode and ScoringMode are marked for data-contract
 * serialization, so they can be written by member name.
 */
using System.Runtime.Serialization;

namespace Draronor
{
    [DataContract]
    public enum DifficultyMode
    {
        [EnumMember]
        Easy,
        [EnumMember]
        Medium,
        [EnumMember]
        Hard
    }

    public enum FontMode
    {
        LeftJustify,
        RightJustify,
        Center,
        /// <summary>
        /// Left is an alias with LeftJustify's value, so the two compare equal and a switch can't
        /// have a case for each.
        /// </summary>
        Left = LeftJustify
    }

    public enum GameButtonState
    {
        ClickableNormal,
        ClickableGrey,
        ClickableHighlighted,
        ClickableInvisible,
        NonClickableNormal,
        NonClickableGrey,
        NonClickableHighlighted,
        NonClickableInvisible
    }

    public enum GameServicesState
    {
        Working,
        SignedIn,
        SignedOut,
        /// <summary>
        /// Initializing shares Working's value, so code cannot tell the two apart.
        /// </summary>
        Initializing = Working
    }

    public enum LoadType
    {
        Normal,
        PreLoad,
        Demand
    }

    public enum PeriodicMode
    {
        Weekly,
        Monthly
    }

    [DataContract]
    public enum ScoringMode
    {
        [EnumMember]
        OneHundred,
        [EnumMember]
        TwoHundred,
        [EnumMember]
        ThreeHundred
    }

    public enum TransitionMode
    {
        None,
        StartFadingIn,
        FadingIn,
        FadedIn,
        StartFadingOut,
        FadingOut,
        StartSlidingIn,
        SlidingIn,
        SlidIn,
        StartSlidingOut,
        SlidingOut,
        PoppedInNoFade
    }

    public enum VerticalAlign
    {
        Top,
        Center,
        Bottom
    }
}
