/*
 * Value sets for the Dalmelor ad layer: a mode choosing session tracking or advertising, the
 * target platforms, internal response kinds, and ad slot types whose names give their width by
 * height.
 */
namespace Dalmelor
{
    public enum ElbeRexMode
    {
        SessionTracking,
        Advertising
    }

    public enum PlatformType
    {
        WindowsPhone7,
        WindowsPhone7Emulator,
        Windows8,
        Windows8Emulator,
        AndroidAmazon,
        AndroidGooglePlay
    }

    internal enum ResponseType
    {
        Unknown,
        Fallback,
        AdsHidden,
        StandardWPBanner,
        FallbackToStandardWPBanner
    }

    public enum DalmelorAdType
    {
        /// <summary>
        /// Unknown comes first, so it is 0, the value of any DalmelorAdType field left unset.
        /// </summary>
        Unknown,
        Regular480x80,
        /// <summary>
        /// The banner slot the session asks for; the same value as Regular480x80.
        /// </summary>
        Banner = Regular480x80,
        Incentivized480x80,
        TopLeftCorner200x200,
        TopRightCorner200x200,
        BottomLeftCorner200x200,
        BottomRightCorner200x200,
        Button250x80,
        Web728x90,
        Web500x130,
        Web300x250,
        Web292x60,
        Web250x250,
        Web250x125,
        Web160x600,
        AnimatedCorner200x200,
        Win8SmallFlag180x240,
        Win8LargeFlag210x280,
        Web300x600
    }
}
