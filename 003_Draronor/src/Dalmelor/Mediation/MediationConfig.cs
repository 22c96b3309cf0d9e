/*
 * Models ad mediation settings read from JSON and picks a group of providers at random. A config
 * maps each ad type to a set of groups. Each group carries a weight, an enabled flag, user data
 * and an ordered provider list, and each provider wraps an ID and a hosting flag.
 * GetRandomAdProviderBasedOnWeight looks up the groups for a type and hands them to
 * Helpers.RandomElementByWeight, which draws in proportion to Weight among groups that have at
 * least one provider. Lookups return null or zero for missing lists, missing keys and out-of-range
 * indices instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Dalmelor.Mediation
{
    public class AdMediationProviderMeta
    {
        /// <summary>
        /// Json.NET fills these internal fields through [JsonProperty]; outside the assembly they
        /// can only be read, through the getters below.
        /// </summary>
        [JsonProperty]
        internal string providerId;

        [JsonProperty]
        internal bool isHostedOnDalmelor;

        public bool IsHostedOnDalmelor
        {
            get { return isHostedOnDalmelor; }
        }

        public string ProviderId
        {
            get { return providerId; }
        }
    }

    public class AdMediationProvider
    {
        [JsonProperty]
        internal AdMediationProviderMeta provider;

        [JsonProperty]
        internal string userData;

        public AdMediationProvider()
        {
            
        }

        /// <summary>
        /// Builds the metadata directly; userData is left null.
        /// </summary>
        public AdMediationProvider(string providerId, bool isHostedOnDalmelor)
        {
            provider = new AdMediationProviderMeta();
            provider.providerId = providerId;
            provider.isHostedOnDalmelor = isHostedOnDalmelor;
        }

        public AdMediationProviderMeta AdMediationProviderMetaData
        {
            get { return provider; }
        }

        public string UserData
        {
            get { return userData; }
        }
    }

    public class AdMediationGroup
    {
        [JsonProperty]
        internal float weight;

        /// <summary>
        /// Starts as an empty list, but the constructor below or the JSON can replace it with null,
        /// which the getters handle.
        /// </summary>
        [JsonProperty]
        internal List<AdMediationProvider> providersByPriority = new List<AdMediationProvider>();

        [JsonProperty]
        internal bool enabled;

        [JsonProperty]
        internal string userData;

        /// <summary>
        /// Weight stays 0 and enabled stays false unless the JSON sets them.
        /// </summary>
        public AdMediationGroup()
        {
            
        }

        /// <summary>
        /// Keeps the caller's list reference, so later changes to that list show here; enabled
        /// stays false.
        /// </summary>
        public AdMediationGroup(List<AdMediationProvider> providers, float groupWeight)
        {
            weight = groupWeight;
            providersByPriority = providers;
        }

        public float Weight
        {
            get { return weight; }
        }

        public bool Enabled
        {
            get { return enabled; }
        }

        public string UserData
        {
            get { return userData; }
        }

        /// <summary>
        /// Returns null rather than throwing for a null list or an index outside 0 to count minus
        /// 1.
        /// </summary>
        public AdMediationProvider GetAdProvider(int index)
        {
            if (providersByPriority == null || index < 0 || index >= providersByPriority.Count)
            {
                return null;
            }
            else
            {
                return providersByPriority[index];
            }
        }

        public int GetAdProviderCount()
        {
            if (providersByPriority == null)
            {
                return 0;
            }
            else
            {
                return providersByPriority.Count;
            }
        }
    }

    public class AdMediationGroups
    {
        [JsonProperty]
        internal List<AdMediationGroup> groups = new List<AdMediationGroup>();

        private AdMediationGroups()
        {
            
        }

        public AdMediationGroups(List<AdMediationGroup> groups)
        {
            this.groups = groups;
        }

        /// <summary>
        /// Null when there are no groups, and also null when no group has providers, because the
        /// helper then skips them all.
        /// </summary>
        public AdMediationGroup PickRandomGroupBasedOnGroupWeight()
        {
            if (groups == null || groups.Count == 0)
            {
                return null;
            }
            return Helpers.RandomElementByWeight(groups, group => group.Weight);
        }

        public AdMediationGroup GetGroup(int index)
        {
            if (groups == null || index < 0 || index >= groups.Count)
            {
                return null;
            }
            else
            {
                return groups[index];
            }
        }

        public int GetGroupCount()
        {
            if (groups == null)
            {
                return 0;
            }
            else
            {
                return groups.Count;
            }
        }
    }

    public class AdMediationConfig
    {
        [JsonProperty]
        internal string countryCode;
        [JsonProperty]
        internal Dictionary<AdType, AdMediationGroups> adGroupsByAdType = new Dictionary<AdType, AdMediationGroups>();

        public AdMediationConfig()
        {
            
        }

        /// <summary>
        /// Files the whole list under BannerAd only; other ad types get no entry.
        /// </summary>
        public AdMediationConfig(List<AdMediationGroup> groups)
        {
            adGroupsByAdType[AdType.BannerAd] = new AdMediationGroups(groups);
        }

        public AdMediationConfig(Dictionary<AdType, AdMediationGroups> groupsByAdTypes)
        {
            adGroupsByAdType = groupsByAdTypes;
        }

        public string CountryCode
        {
            get { return countryCode; }
        }

        public AdMediationGroup GetRandomAdProviderBasedOnWeight(AdType adType)
        {
            // An empty map gives null at once, before any lookup.
            if (adGroupsByAdType == null || adGroupsByAdType.Count == 0)
            {
                return null;
            }

            AdMediationGroups adGroups = GetAdGroupsForAdType(adType);

            if (adGroups != null)
            {
                return adGroups.PickRandomGroupBasedOnGroupWeight();
            }

            return null;
        }

        public List<AdType> GetExistingGroupTypes()
        {
            if (adGroupsByAdType == null)
            {
                return new List<AdType>();
            }

            // Copies the keys into a new list, so the caller can change it without touching the
            // map.
            return adGroupsByAdType.Keys.ToList();
        }

        public AdMediationGroups GetAdGroupsForAdType(AdType adType)
        {
            if (adGroupsByAdType == null)
            {
                return null;
            }

            if (!adGroupsByAdType.ContainsKey(adType))
            {
                return null;
            }
            else
            {
                return adGroupsByAdType[adType];
            }
        }
    }

    public static class Helpers
    {
        /// <summary>
        /// One generator serves all calls, so repeated picks draw from the same sequence.
        /// </summary>
        private static System.Random _random = new System.Random();

        /// <summary>
        /// Example: weights 1 and 3 plus an empty group of weight 5 give a total of 4. A draw of
        /// 0.5 yields a target of 2. The running sum reaches 1 and then 4, so the weight-3 group
        /// wins.
        /// </summary>
        public static AdMediationGroup RandomElementByWeight(
            IEnumerable<AdMediationGroup> sequence, Func<AdMediationGroup, float> weightSelector)
        {
            // Groups without providers are left out of this total, as the loop below
            // skips them.
            float totalWeight = sequence.Where(group => group.GetAdProviderCount() > 0).Sum(weightSelector);
            // The weight we are after...
            float itemWeightIndex = (float) _random.NextDouble() * totalWeight;
            float currentWeightIndex = 0;

            foreach (var item in from weightedItem in sequence
                select new {Value = weightedItem, Weight = weightSelector(weightedItem)})
            {
                // Skipped groups add nothing to the running total, matching the total above.
                if (item.Value.GetAdProviderCount() == 0)
                {
                    continue;
                }

                currentWeightIndex += item.Weight;
                
                // If we've hit or passed the weight we are after for this item then it's the one we want....
                if(currentWeightIndex >= itemWeightIndex)
                    return item.Value;

            }
            // Reached when the sequence is empty or no group has a provider; the total and target
            // are then 0 and every item is skipped.
            return null;

        }
    }
}
