/*
 * Provider that never fetches or displays anything: both loading and showing finish successfully
 * at once. It is tied to the AmazonUnderground Nop descriptor, whose ProviderId is what backend
 * mediation matches against.
 */
namespace Draronor.Advertising
{
    /// <summary>
    /// AmazonUnderground version of GPNopAdProvider
    /// </summary>
    public class UndergroundNopAdProvider : AdProvider
    {
        public UndergroundNopAdProvider() : base(Draronor.Advertising.BackendVideoAdProvidersList.AndroidAmazonUnderground.Nop)
        {
        }

        /// <summary>
        /// finishes load task immediately
        /// </summary>
        /// <param name="loadVideoTask"></param>
        public override void LoadAd(DraronorTask loadVideoTask)
        {
            // The zone sees every load as successful at once, so an ad always counts as ready.
            loadVideoTask.Finish(true); // nop provider immidiately resolves load videoTask
        }

        /// <summary>
        /// immediately finishes showAdTask
        /// </summary>
        /// <param name="playVideoTask"></param>
        public override void ShowAd(ShowAdTask playVideoTask)
        {
            // The show callback receives true without anything being displayed.
            playVideoTask.Finish(true); //show immediately resolves showAdTask
        }
    }
}
