/*
 * Base for an ad source: holds the backend record whose ProviderId zones compare, leaves loading
 * and showing to subclasses, and names itself by runtime type.
 */
namespace Draronor.Advertising
{
    public abstract class AdProvider
    {
        public BackendAdProvider BackendAdProviderInfo { get; private set; }

        public AdProvider(BackendAdProvider backendAdProvider)
        {
            BackendAdProviderInfo = backendAdProvider;
        }

        public abstract void LoadAd(DraronorTask loadAdTask);
        public abstract void ShowAd(ShowAdTask showAdTask);

        public override string ToString()
        {
            return GetType().Name;
        }
    }
}
