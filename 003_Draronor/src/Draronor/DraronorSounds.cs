/*
 * Plays, pauses, stops, mutes and fades game audio, reaching each sound through the instances
 * AssetHelper.GetSoundEffectInstance hands out by index, asked for from 0 upward until it returns
 * null. Most sound-effect methods walk every instance of an asset. The "AsSong" methods treat
 * instance 0 alone as background music, and playing or resuming it needs MusicAllowed, which only
 * CheckForMusic sets, and the music setting. A fade is kept as state: FadeInMusicEffect or
 * FadeOutMusicEffect records the asset and duration and enables the component, then each Update
 * steps the volume by elapsed game time and disables the component once no fade is left. PlaySong
 * goes through MediaPlayer instead.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;

namespace Draronor
{
    public class DraronorSounds : GameComponent
    {
        /// <summary>
        /// Zero volume; FadeInMusicEffect silences an asset with it before ramping up.
        /// </summary>
        public const float MUTE = 0.0f;
        public const string SILENCE = "sounds/silence";

        /// <summary>
        /// Gate for PlaySoundEffectAsSong and ResumeSoundEffectAsSong; false from the constructor
        /// until CheckForMusic sets it.
        /// </summary>
        public bool MusicAllowed;
        /// <summary>
        /// Records that CheckForMusic has run.
        /// </summary>
        public bool CheckedForMusic;

        #region --- Fade Properties ---

        /// <summary>
        /// Fade-in clock: game time added up since the fade began, compared with TotalFadingInTime
        /// on each Update.
        /// </summary>
        public TimeSpan FadingInTime = TimeSpan.Zero;
        public TimeSpan TotalFadingInTime;

        public TimeSpan FadingOutTime = TimeSpan.Zero;
        public TimeSpan TotalFadingOutTime;

        /// <summary>
        /// Set by the Fade methods and cleared by Update when a fade completes; while a flag is
        /// set, a second call to the same Fade method is ignored.
        /// </summary>
        public bool FadingIn;
        public bool FadingOut;

        /// <summary>
        /// Asset whose instances the running fade adjusts, kept so Update knows what to change.
        /// </summary>
        public string FadingInAsset = "";
        public string FadingOutAsset = "";

        #endregion

        /// <summary>
        /// Sound Contructor.
        /// </summary>
        /// <param name="game">Game that sound is running on</param>
        public DraronorSounds(JalviNo game)
            : base(game)
        {
            MusicAllowed = false;
            CheckedForMusic = false;
        }

        public void CheckForMusic()
        {
            // Both flags end up true with no condition, so MusicAllowed stops blocking later
            // AsSong play and resume calls.
            CheckedForMusic = true;

            MusicAllowed = true;
            return;
        }

        public void FadeInMusicEffect(string asset, TimeSpan time)
        {
            // Don't fade in if already fading in
            if (FadingIn) { return; }
            // Muting every instance first makes the ramp start from silence; this method only
            // changes volume and leaves starting playback to the caller.
            SetSoundEffectVolume(asset, DraronorSounds.MUTE);

            FadingIn = true;
            FadingInTime = TimeSpan.Zero;
            TotalFadingInTime = time;
            FadingInAsset = asset;

            // Enabling the component turns its Update on; Update drives the fade and turns Enabled
            // off again once nothing is fading.
            Enabled = true;
        }

        public void FadeOutMusicEffect(string asset, TimeSpan time)
        {
            // Don't fade out if already fading out
            if (FadingOut) { return; }

            // Volume is not touched here: the first Update runs with zero elapsed time and sets
            // the full MusicVolume, so a fade-out always starts from the settings level, not the
            // current one.
            FadingOut = true;
            FadingOutTime = TimeSpan.Zero;
            TotalFadingOutTime = time;
            FadingOutAsset = asset;

            Enabled = true;
        }

        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);

            // Fade-in is checked first, so when both flags are set the fade-out waits until the
            // fade-in has finished.
            if (FadingIn)
            {
                // Don't fade in more than can be
                if (FadingInTime <= TotalFadingInTime)
                {
                    // Linear ramp by elapsed fraction: a 2000 ms fade at 500 ms with MusicVolume
                    // 0.8 gives 0.8 * 0.25 = 0.2.
                    float volume = MathHelper.Lerp(0.0f, AppSettingsManager.DraronorSettings.MusicVolume,
                        (float)(FadingInTime.TotalMilliseconds / TotalFadingInTime.TotalMilliseconds));

                    SetSoundEffectVolume(FadingInAsset, volume);

                    // Time is added after the volume is set, so the first step plays at 0.
                    FadingInTime += gameTime.ElapsedGameTime;
                }
                // finish it
                else
                {
                    // Elapsed time can jump past the total between frames, so the last step sets
                    // the exact music volume instead of leaving the last ramp value.
                    SetSoundEffectVolume(FadingInAsset, AppSettingsManager.DraronorSettings.MusicVolume);

                    FadingIn = false;
                }
            }
            else if (FadingOut)
            {
                // Don't fade out more than can be
                if (FadingOutTime <= TotalFadingOutTime)
                {
                    // Inverse ramp: the same 2000 ms, 500 ms and 0.8 give 0.8 - 0.2 = 0.6.
                    float volume = AppSettingsManager.DraronorSettings.MusicVolume -
                        MathHelper.Lerp(0.0f, AppSettingsManager.DraronorSettings.MusicVolume,
                           (float)(FadingOutTime.TotalMilliseconds / TotalFadingOutTime.TotalMilliseconds));

                    SetSoundEffectVolume(FadingOutAsset, volume);

                    FadingOutTime += gameTime.ElapsedGameTime;
                }
                // Finish fadeout
                else
                {
                    // StopSoundEffectAsSong stops only instance 0, and at once because forceStop
                    // is true.
                    StopSoundEffectAsSong(FadingOutAsset, true);

                    FadingOut = false;
                }
            }
            else
            {
                // Nothing to fade, so Update stays off until the next Fade call enables the
                // component again.
                Enabled = false;
            }
        }

        /// <summary>
        /// Sets every stopped instance of a specific sound to loop
        /// </summary>
        public void SetSoundToLoop(string asset)
        {
            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);

            while (rawInstance != null)
            {
                // Only stopped instances are changed; playing or paused ones keep their looping
                // flag.
                if (rawInstance.State == SoundState.Stopped)
                {
                    rawInstance.IsLooped = true;
                }

                count++;
                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        /// <summary>
        /// Sets the volume factor of a specific sound to a given value
        /// </summary>
        public void SetSoundEffectVolume(string asset, float volume)
        {
            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);

            while (rawInstance != null)
            {
                // Every instance gets the volume whatever its state; PlaySoundEffect and
                // ResumeSoundEffect later overwrite it with the SFX setting.
                rawInstance.Volume = volume;

                count++;
                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void PlaySong(string asset)
        {
           
            // Goes through MediaPlayer and a Song asset, with none of the MusicAllowed or settings
            // checks the AsSong methods use.
            MediaPlayer.Play(AssetHelper.GetSong(asset));


        }

        public void PauseCurrentSong()
        {
            MediaPlayer.Pause();
        }

        public void PauseSoundEffect(string asset)
        {
            // With sound effects off in settings nothing is paused; Resume and Play use the same
            // gate.
            if (!AppSettingsManager.DraronorSettings.SFXEnabled) { return; }

            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            while (rawInstance != null)
            {
                // This should only ever be 1
                if (rawInstance.State == SoundState.Playing)
                {
                    rawInstance.Pause();
                }
                count++;

                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void ResumeSoundEffect(string asset)
        {
            if (!AppSettingsManager.DraronorSettings.SFXEnabled) { return; }

            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            while (rawInstance != null)
            {
                // This should only ever be 1
                if (rawInstance.State == SoundState.Paused)
                {
                    // Volume is reset from the current SFX setting before resuming, replacing any
                    // mute or fade made while paused.
                    rawInstance.Volume = AppSettingsManager.DraronorSettings.SFXVolume;
                    rawInstance.Resume();
                }
                count++;

                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void MuteSoundEffect(string asset)
        {
            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            while (rawInstance != null)
            {
                // Mute and unmute skip the SFXEnabled check that pause, resume and play make.
                rawInstance.Volume = 0;
                count++;

                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void UnMuteSoundEffect(string asset, bool isSong)
        {
            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            while (rawInstance != null)
            {
                // isSong picks the settings volume to restore: MusicVolume for instances used as
                // music, SFXVolume for the rest.
                rawInstance.Volume = isSong
                                         ? AppSettingsManager.DraronorSettings.MusicVolume
                                         : AppSettingsManager.DraronorSettings.SFXVolume;
                count++;

                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void PlaySoundEffect(string asset)
        {
            if (!AppSettingsManager.DraronorSettings.SFXEnabled) { return; }

            int count = 0;

            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);

            while (rawInstance != null)
            {
                // Only the first stopped instance is played before the loop stops, so repeated
                // calls overlap on separate instances; if none is stopped, nothing plays.
                if (rawInstance.State == SoundState.Stopped)
                {
                    rawInstance.Volume = AppSettingsManager.DraronorSettings.SFXVolume;
                    rawInstance.Play();
                    break;
                }
                count++;

                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void StopSoundEffect(string asset)
        {
            int count = 0;
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            while (rawInstance != null)
            {
                // Only playing instances are stopped; paused ones stay paused.
                if (rawInstance.State == SoundState.Playing)
                {
                    rawInstance.Stop();
                }

                count++;
                rawInstance = AssetHelper.GetSoundEffectInstance(asset, count);
            }
        }

        public void PlaySoundEffectAsSong(string asset, bool looped)
        {
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, 0);
            // Instance 0 is the music channel; without it, without MusicAllowed or with music off
            // in settings, the call does nothing.
            if (rawInstance == null || !MusicAllowed || !AppSettingsManager.DraronorSettings.MusicEnabled) { return; }

            rawInstance.Volume = AppSettingsManager.DraronorSettings.MusicVolume;
            if (rawInstance.IsLooped != looped)
            {
                rawInstance.IsLooped = looped;
            }
            rawInstance.Play();
        }

        public void ResumeSoundEffectAsSong(string asset)
        {
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, 0);
            if (rawInstance == null || !MusicAllowed || !AppSettingsManager.DraronorSettings.MusicEnabled) { return; }

            rawInstance.Volume = AppSettingsManager.DraronorSettings.MusicVolume;
            rawInstance.Resume();
        }

        public void PauseSoundEffectAsSong(string asset)
        {
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, 0);
            // No music gate here: pausing works with music disabled, and only a playing instance 0
            // is paused.
            if (rawInstance == null || rawInstance.State != SoundState.Playing) { return; }

            rawInstance.Pause();
        }

        public void StopSoundEffectAsSong(string asset, bool forceStop = true)
        {
            SoundEffectInstance rawInstance = AssetHelper.GetSoundEffectInstance(asset, 0);

            if (rawInstance != null)
            {
                // forceStop goes to Stop as its immediate flag: true cuts the sound at once, false
                // asks for a non-immediate stop.
                rawInstance.Stop(forceStop);
            }
        }
    }
}
