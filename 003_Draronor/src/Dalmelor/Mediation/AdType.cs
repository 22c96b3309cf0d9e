namespace Dalmelor.Mediation
{
    /// <summary>
    /// Mediation's ad formats, separate from Draronor.Advertising.AdType.
    /// </summary>
    public enum AdType
    {
        BannerAd,
        VideoAd,
        InterstitialAd,
        NativeAd
    }
}
