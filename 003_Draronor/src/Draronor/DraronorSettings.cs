/*
 * Holds the player's stored preferences and identity: a 16-character id made in the constructor, a
 * generated display name, two rank-change flags and audio settings. HighScoreManager sets the two
 * rank flags to 1, -1 or 0 after comparing the results of rank lookups.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Cryptography;

namespace Draronor
{
    public class DraronorSettings
    {
        public DraronorSettings()
        {
            PlayerId = CreatePlayerId();
        }

        [DataMember]
        public int EncryptionValidationCheck = 0;

        [DataMember]
        public string PlayerId = null;

        [DataMember]
        public string PlayerName = CreateNicePlayerName();

        [DataMember]
        public int AllTimeRankFlag = 0;

        [DataMember]
        public int WeeklyRankFlag = 0;

        [DataMember]
        public bool SFXEnabled = true;

        [DataMember]
        public bool MusicEnabled = true;

        [DataMember]
        public float MusicVolume = .5f;

        [DataMember]
        public float SFXVolume = .5f;

        static Random rand = new Random();

        /// <summary>
        /// Joins one random pick from each of the three lists. For example, "Brave", "Pilot" and
        /// "42" give "BravePilot42". The picks come from the shared non-cryptographic Random.
        /// </summary>
        public static string CreateNicePlayerName() {
            string[] adj = new string[] {  "Flinty", "Flying", "Neat", "Nice", "Brave", "Calm", "Bright", "Gentle", "Honest", "Loyal", "Tough", "Witty", "Perfect", "Amusing", "Fancy",
                "Tiny", "Giant", "Small", "Major", "Minor", "Kind", "Sharp", "Modest", "Happy", "Silly", "Smart", "Awesome", "Super", "Mega", "Ultra", "Double", "Triple", "Tricky",
                "Twisty", "Evil", "Great", "Diligent", "Sensible", "Master", "The" };
            string[] noun = new string[] { "Knight", "Charger", "Warrior", "Ninja", "Pirate", "Officer", "Puzzler", "Genius", "Leader", "Joker", "Pilot", "Magician", "Artist", "Bard",
                "Donut", "Sandwich", "Star", "Friend", "Mouse", "Lamp", "Racer", "Captain", "Farmer", "Galaxy", "Planet", "Meteor", "Comet", "Fish", "Dolphin", "Hat", "Muffin", "Cake", "Moose", "Gravy", "Pumpkin", "Apple", "Tiger", "Lion", "Robot", "Bubble", "Zombie",
                "Dancer", "DJ", "Helmet"};
            string[] end = new string[] { "10", "11", "12", "13", "14", "15", "16", "17", "18", "19", "20", "21", "22", "23", "24", "25", "26", "27", "28", "29", "30",
                "31", "32", "33", "34", "35", "36", "37", "38", "39", "40", "41", "42", "43", "44", "45", "46", "47", "48", "49", "50", "51", "52", "53", "54", "55", "56", "57", "58", "59", "60",
                "61", "62", "63", "64", "65", "66", "67", "68", "70", "71", "72", "73", "74", "75", "76", "77", "78", "79", "80", "81", "82", "83", "84", "85", "86", "87", "88", "89", "90", "91", "92", "93", "94", "95", "96", "97", "98", "99"};
            return adj[rand.Next(adj.Length)] + noun[rand.Next(noun.Length)] + end[rand.Next(end.Length)];
        }

        /// <summary>
        /// Builds 16 characters from a 36-character alphabet using a cryptographic generator. Bytes
        /// at or above limit are redrawn: 256 % 36 is 4, so limit is 252, and bytes 0 to 251 map
        /// exactly seven to each character. Without this, the first four characters would each get
        /// eight bytes.
        /// </summary>
        private static string CreatePlayerId() {
            string charMap = "abcdefghijklmnopqrstuvwxyz0123456789";
            string result = "";
            int limit = 256 - (256 % charMap.Length);
            byte[] buffer = new byte[1];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) {
                for (int i = 0; i < 16; ) {
                    rng.GetBytes(buffer);
                    if (buffer[0] >= limit) {
                        continue;
                    }
                    result += charMap[buffer[0] % charMap.Length];
                    ++i;
                }
            }
            return result;
        }
    }
}
