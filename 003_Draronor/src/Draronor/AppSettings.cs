/*
 * Holds the player's saved flags, counters and daily-puzzle state as one data-contract object that
 * GameSerializationData turns into JSON and back. Only members marked [DataMember] go into that
 * JSON. CheckDailyPuzzle moves the daily puzzle on, based on the saved timer. SerializationTypes
 * lists the only types a restored text may name.
 */
using Microsoft.Xna.Framework;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using WordSearch;

namespace Draronor
{
    [DataContract]
    public class AppSettings
    {
        public const int CUR_UPDATE = 1;

        /// <summary>
        /// Together with NEXT_DAILY_PUZZLE_IN_SECONDS this sets how long CheckDailyPuzzle waits
        /// after the last rotation: 18 hours plus 0 seconds.
        /// </summary>
        public const int NEXT_DAILY_PUZZLE_IN_HOURS = 18;
        public const int NEXT_DAILY_PUZZLE_IN_SECONDS = 0;
        /// <summary>
        /// Number of daily puzzles; a rotation that would pass 139 wraps the index back to 0.
        /// </summary>
        public const int DAILY_PUZZLE_WORDS_LIST_COUNTER = 140;

        /// <summary>
        /// HasOnlyKnownTypeNames refuses a restore if any "$type" entry resolves to a type outside
        /// this array, so a new object type stored in CurrentGameData must be added here or saves
        /// holding it will not load.
        /// </summary>
        public static Type[] SerializationTypes =
        {
            typeof(DraronorSettings),
            typeof(AppSettings),
            typeof(List<int>),
            typeof(List<ScoreRecord>),
            typeof(List<int>),
            typeof(Vector2),
            typeof(DifficultyMode),
            typeof(ScoringMode)
        };

        [DataMember] public bool ReviewedGameAlready;

        [DataMember] public bool ShownTutorialAlready;

        [DataMember] public bool StartOnGameScreen;

        [DataMember] public int BackgroundStyleIndex;

        /// <summary>
        /// Values are typed as object, so Json.NET with TypeNameHandling.Auto writes a "$type" for
        /// object values stored here, and those names are what the restore check inspects.
        /// </summary>
        [DataMember] public Dictionary<string, object> CurrentGameData = new Dictionary<string, object>();

        [DataMember] public int GamesPlayed;

        [DataMember] public int GamesWins;

        [DataMember] public int WordsFound;

        [DataMember] public int ColectedStars;

        [DataMember] public bool ShowTimer = true;

        [DataMember] public bool IsFirstGameRun = true;

        [DataMember] public bool IsFirstGameOverRun = true;

        [DataMember] public bool IsGrayscaleColors = false;

        [DataMember] public bool DailyPuzzleAvailable = false;

        [DataMember] public bool PlayingDailyPuzzle = false;

        [DataMember] public int DailyPuzzleIndex = -1;

        /// <summary>
        /// DateTime.MinValue marks that no daily puzzle has been issued yet; CheckDailyPuzzle
        /// treats it as the first run.
        /// </summary>
        [DataMember] public DateTime DailyPuzzleTimer = DateTime.MinValue;

        [DataMember] public bool CanShowDailyPuzzle = true;

        [DataMember] public int Sessions;

        [DataMember] public int LastSettingsId;

        [DataMember] public bool AskedForSignIn;

        [DataMember] public Dictionary<string, DateTime> PurchaseTime = new Dictionary<string, DateTime>();

        /// <summary>
        /// These three members lack [DataMember], so under the class's DataContract they are left
        /// out of the saved JSON and return to their defaults after a restore.
        /// </summary>
        public DateTime? SessionCounterLastSessionStart { get; set; }

        public int SessionCounterNumSessions { get; set; }

        public List<string> ConsumedTransactions;

        /// <summary>
        /// Issues or rotates the daily puzzle. The timer is reset to the moment of the check, not
        /// to when the puzzle fell due, so the next puzzle comes 18 hours after the call that
        /// noticed this one. Example: the timer is 08:00 and the index is 139; a check at 03:00 the
        /// next morning is 19 hours later, so it sets DailyPuzzleAvailable, moves the timer to
        /// 03:00, and the index becomes 140 and wraps to 0.
        /// </summary>
        public void CheckDailyPuzzle()
        {
            if (DailyPuzzleTimer == DateTime.MinValue)
            {
                // On the first run the starting index comes from DraronorRandom, which is passed the
                // puzzle count, instead of always starting at 0.
                DailyPuzzleIndex = new DraronorRandom().Next(DAILY_PUZZLE_WORDS_LIST_COUNTER);
                DailyPuzzleTimer = DateTime.Now;
                DailyPuzzleAvailable = true;
            }
            else
            {
                if (DailyPuzzleTimer.AddHours(NEXT_DAILY_PUZZLE_IN_HOURS).AddSeconds(NEXT_DAILY_PUZZLE_IN_SECONDS) <= DateTime.Now)
                {
                    DailyPuzzleAvailable = true;
                    DailyPuzzleTimer = DateTime.Now;
                    DailyPuzzleIndex = DailyPuzzleIndex + 1;
                    if (DailyPuzzleIndex > DAILY_PUZZLE_WORDS_LIST_COUNTER - 1)
                    {
                        DailyPuzzleIndex = 0;
                    }
                }
            }
        }

        internal void OnDeserialized()
        {
        }
    }
}
