using System.Collections.Generic;

namespace Draronor.Advertising
{
    /// <summary>
    /// Ad formats requested by shared advertising code; a separate enum of the same name exists
    /// under Dalmelor.Mediation.
    /// </summary>
    public enum AdType
    {
        Video,
        Interstiatial,
        Native
    }

    public interface IProviderSelector
    {
        /// <summary>
        /// Picks the next ad provider after the current one, for fallback between providers.
        /// </summary>
        AdProvider SelectNext(List<AdProvider> providers, AdProvider current);
    }

    public enum Platform
    {
        UWP,
        AndroidGooglePlay,
        AndroidAmazonUnderground
    }

    public enum ProviderType
    {
        Video,
        Interstitial,
        Banner,
        Native
    }
}
