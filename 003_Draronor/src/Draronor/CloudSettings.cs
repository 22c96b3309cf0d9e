/*
 * Copies a small set of sound settings and progress between the live settings objects and a plain
 * transfer object, which a holder wraps under the field v1. Prepare and then Pack build the
 * outgoing copy. Unpack and then Load write a received copy back into whatever instances the
 * managers hold at that moment.
 */
namespace Draronor
{
    public class CloudSettingsHolder
    {
        public CloudSettings v1;
    }

    public class CloudSettings
    {
        /// <summary>
        /// Reads the manager on every access, so Load writes into the current instance even after a
        /// restore has replaced it.
        /// </summary>
        private static AppSettings Settings { get { return AppSettingsManager.AppSettings; } }

        public int Id;
        public bool SFXEnabled;
        public bool MusicEnabled;
        public bool ReviewedGameAlready;
        public int GamesPlayedSinceLastReview;
        public int GamesPlayed;
        public int ColectedStars;

        /// <summary>
        /// Id and GamesPlayedSinceLastReview are not set here, and Load does not apply them.
        /// </summary>
        public static CloudSettings Prepare()
        {
            return new CloudSettings()
            {
                SFXEnabled = AppSettingsManager.DraronorSettings.SFXEnabled,
                MusicEnabled = AppSettingsManager.DraronorSettings.MusicEnabled,
                GamesPlayed = Settings.GamesPlayed,
                ReviewedGameAlready = Settings.ReviewedGameAlready,
                ColectedStars = Settings.ColectedStars
            };
        }

        public void Pack(CloudSettingsHolder holder)
        {
            holder.v1 = this;
        }

        /// <summary>
        /// Returns whatever v1 holds, possibly null; a null holder throws.
        /// </summary>
        public static CloudSettings Unpack(CloudSettingsHolder holder)
        {
            return holder.v1;
        }

        public void Load()
        {
            AppSettingsManager.DraronorSettings.SFXEnabled = this.SFXEnabled;
            AppSettingsManager.DraronorSettings.MusicEnabled = this.MusicEnabled;

            Settings.GamesPlayed = this.GamesPlayed;
            Settings.ReviewedGameAlready = this.ReviewedGameAlready;
            Settings.ColectedStars = this.ColectedStars;
        }
    }
}
