/*
 * Provider selector that records every provider it is asked about in a static list, which is
 * shared with ProviderSelectorDialog. When the dialog has selected any providers, it cycles only
 * through those that belong to the asking zone. Otherwise it defers to the backend mediation
 * order. Both lists are static, so all instances and the dialog see the same selection.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Input.Touch;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    /// <summary>
    /// Debug provider selector that allows developer to select which provider should be used or default to 
    /// default selectors (backendMediationOrder or CyclingProviderSelector)
    /// </summary>
    public class DebugProviderSelector : IProviderSelector
    {
        public static List<AdProvider> Providers { get; private set; } = new List<AdProvider>();
        public static List<AdProvider> SelectedProviders { get; private set; } = new List<AdProvider>();

        public static bool IsProviderSelected => SelectedProviders.Count > 0;

        /// <summary>
        /// Starts with no mediation order, so until UpdateMediationProviderSelector is called it
        /// waits and then cycles the way BackendMediationProviderSelector does without a config.
        /// </summary>
        private BackendMediationProviderSelector _backendMediationProviderSelector = new BackendMediationProviderSelector(null);
        private CyclingProviderSelector _cyclingProviderSelector = new CyclingProviderSelector();

        public void UpdateMediationProviderSelector(AdMediationGroup nullableBackendMediationOrder)
        {
            _backendMediationProviderSelector = new BackendMediationProviderSelector(nullableBackendMediationOrder);
        }

        /// <summary>
        /// Select next provider based on selected providers in debug menu or default on backend mediation or CyclingProviderSelector
        /// </summary>
        /// <param name="providers">List of providers available for current zone</param>
        /// <param name="current">Current provider</param>
        /// <returns>The next provider</returns>
        public AdProvider SelectNext(List<AdProvider> providers, AdProvider current)
        {
            // Providers are registered as a side effect of selection, so the dialog lists only
            // providers of zones that have asked at least once.
            foreach (var provider in providers)
            {
                if (!DebugProviderSelector.Providers.Contains(provider))
                {
                    DebugProviderSelector.Providers.Add(provider);
                }
            }

            if (IsProviderSelected)
            {
                // If none of this zone's providers are selected, the list is empty and the cycling
                // selector returns null.
                var zoneProviders = GetSelectedProvidersForCurrentZone(providers);
                // When current is not in the filtered list, IndexOf gives -1 and cycling starts at
                // the first selected provider.
                return _cyclingProviderSelector.SelectNext(zoneProviders, current);
            }
            else
            {
                return _backendMediationProviderSelector.SelectNext(providers, current);
            }
        }

        /// <summary>
        /// Keeps the order in which providers were selected, not the zone's own order.
        /// </summary>
        private List<AdProvider> GetSelectedProvidersForCurrentZone(List<AdProvider> zoneProviders)
        {
            var providersForZone = new List<AdProvider>();

            foreach (var provider in SelectedProviders)
            {
                if (zoneProviders.Contains(provider))
                {
                    providersForZone.Add(provider);
                }
            }

            return providersForZone;
        }
    }
}
