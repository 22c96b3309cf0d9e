/*
 * Round robin over a zone's providers in list order, ignoring any mediation order.
 */
using System.Collections.Generic;

namespace Draronor.Advertising
{
    /// <summary>
    /// Provider selector that goes though all providers in order ignoring any mediation order
    /// </summary>
    public class CyclingProviderSelector : IProviderSelector
    {
        public AdProvider SelectNext(List<AdProvider> providers, AdProvider current)
        {
            if (providers.Count > 0)
            {
                if (current == null)
                {
                    // With no current provider, selection starts at the first provider in the
                    // list.
                    current = providers[0];
                }
                else
                {
                    // A current provider not in the list gives -1, so next is 0. With three
                    // providers and current at index 2, next becomes 3 and wraps to 0.
                    var currentIndex = providers.IndexOf(current);

                    var next = currentIndex + 1;
                    if (next >= providers.Count)
                    {
                        next = 0;
                    }
                    current = providers[next];
                }

                return current;
            }
            // An empty list yields null.
            return null;
        }
    }
}
