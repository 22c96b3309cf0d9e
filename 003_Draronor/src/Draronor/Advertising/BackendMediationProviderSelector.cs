/*
 * Picks the next provider for a zone by walking the server's mediation order and matching each
 * entry to the zone's providers by ProviderId, ignoring case. After the current provider it
 * continues at the next backend entry, wrapping to the start. With no order, it returns null for
 * the first 30 seconds after creation and then falls back to round robin. The same fallback
 * applies when the order is empty or matches none of the zone's providers. The first call ignores
 * current, so a new selector begins at the top of the order.
 */
using System;
using System.Collections.Generic;
using GameCore;
using Dalmelor.Mediation;

namespace Draronor.Advertising
{
    /// <summary>
    /// implements provider selecting using the backendMediationOrder
    /// </summary>
    public class BackendMediationProviderSelector : IProviderSelector
    {
        const float _maxTimeToWaitForBackendToLoadInSeconds = 30f;
        private AdMediationGroup _backendMediationOrder;

        CyclingProviderSelector _fallbackProvider = new CyclingProviderSelector();

        /// <summary>
        /// Starts the 30-second wait for a config; each new selector starts its own wait.
        /// </summary>
        private DateTime _creationTime = DateTime.Now;

        private bool _isFirstPollUsingThisAdProvider = true;

        public BackendMediationProviderSelector(AdMediationGroup nullableBackendMediationOrder)
        {
            _backendMediationOrder = nullableBackendMediationOrder;
        }

        /// <summary>
        /// selects the next provider based on the backend order.
        /// If th backendMediationOrder is null, or if it doesn't contain any AdMediationProviders, waits for 30 seconds to recive a valid order
        /// before default to fallbackProvider
        /// </summary>
        /// <param name="providers">list of provideres of the specific AdZone</param>
        /// <param name="current">current ad provider (the one that was just loaded or played)</param>
        /// <returns>the next ad provider</returns>
        public AdProvider SelectNext(List<AdProvider> providers, AdProvider current)
        {
            if (_backendMediationOrder == null)
            {
                if ((DateTime.Now - _creationTime).TotalSeconds < _maxTimeToWaitForBackendToLoadInSeconds)
                {
                    // Null tells the zone that no provider is chosen yet.
                    return null;
                }
            }

            if (_backendMediationOrder == null || _backendMediationOrder.GetAdProviderCount() == 0)
            {
                Log("BackendMediationProviderSelector: no mediation loaded, using fallback provider");
                return _fallbackProvider.SelectNext(providers, current);
            }
            else
            {

                // Only the first call on this instance discards current, so selection restarts at
                // the top of the new order.
                if (_isFirstPollUsingThisAdProvider)
                {
                    current = null;
                    _isFirstPollUsingThisAdProvider = false;
                }

                AdProvider adProviderToUse = GetNextBackendMediationAdProviderToUseBasedOnCurrentProvider(providers, current);

                if (adProviderToUse != null)
                {
                    Log("BackendMediationProviderSelector: using mediation provider: " + adProviderToUse.GetType().Name);
                    return adProviderToUse;
                }
                else
                {
                    Log("BackendMediationProviderSelector: no game ad provider matching mediation required providers, using fallback provider");
                    return _fallbackProvider.SelectNext(providers, current);
                }
            }
        }

        private static void Log(string message)
        {
        }

        /// <summary>
        /// For example, take backend order [A, B, C] and a zone that has A and C. With current A at
        /// index 0, the search starts at 1, skips B and returns C. With current C at index 2, the
        /// search starts at 3, finds nothing and wraps to 0, returning A.
        /// </summary>
        private AdProvider GetNextBackendMediationAdProviderToUseBasedOnCurrentProvider(List<AdProvider> providers, AdProvider current)
        {
            AdProvider result = null;
            int indexForNextBackendAdProvider = 0;

            if (current != null)
            {
                // A current provider that is missing from the order also yields index 0. The
                // search then starts at entry 1 and reaches entry 0 only through the wrap.
                indexForNextBackendAdProvider = GetIndexOfCurrentGameAdProviderInBackendProviders(current) + 1;
            }

            result = GetNextAdProvider(providers, indexForNextBackendAdProvider);

            if (result == null)
            {
                // Null here means no backend entry matches any of the zone's providers.
                result = GetNextAdProvider(providers, 0);
            }

            return result;
        }

        private AdProvider GetNextAdProvider(List<AdProvider> providers, int backendListStartSearchIndex)
        {
            for (int indexOfBackendAd = backendListStartSearchIndex; indexOfBackendAd < _backendMediationOrder.GetAdProviderCount(); indexOfBackendAd++)
            {
                var adProviderOfBackend = DoesBackendAdProviderExistInGameAdProviders(_backendMediationOrder.GetAdProvider(indexOfBackendAd), providers); ;

                if (adProviderOfBackend != null)
                {
                    return adProviderOfBackend;
                }
            }

            return null;
        }

        private int GetIndexOfCurrentGameAdProviderInBackendProviders(AdProvider current)
        {
            var result = 0;

            if (current == null)
            {
                return result;
            }

            for (int i = 0, backendAdProviderCount = _backendMediationOrder.GetAdProviderCount(); i < backendAdProviderCount; i++)
            {
                // This lookup compares ProviderIds ignoring case.
                if (_backendMediationOrder.GetAdProvider(i).AdMediationProviderMetaData.ProviderId.ToLower().CompareTo(current.BackendAdProviderInfo.ProviderId.ToLower()) == 0)
                {
                    return i;
                }
            }

            return result;
        }
        private static AdProvider DoesBackendAdProviderExistInGameAdProviders(AdMediationProvider backendAdProvider, List<AdProvider> gameAdProviders)
        {
            for (int i = 0; i < gameAdProviders.Count; i++)
            {
                // Lower-casing both sides makes this match ignore case.
                if (gameAdProviders[i].BackendAdProviderInfo.ProviderId.ToLower().CompareTo(backendAdProvider.AdMediationProviderMetaData.ProviderId.ToLower()) == 0)
                {
                    return gameAdProviders[i];
                }
            }

            return null;
        }
    }
}
