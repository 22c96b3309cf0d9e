/*
 * Derives values from integer seeds that repeat for the same seed: a 32-character ID string drawn
 * from a fixed character table, and integer hashes built by repeated multiply, add and XOR rounds.
 * Nothing here keeps state between calls. The nested Cryptography class passes data through
 * unchanged, apart from UTF-8 decoding on the way back.
 */
using System;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Input.Touch;
using Microsoft.Xna.Framework.Graphics;

namespace Draronor
{
    internal class DraronorEncryptionHelpers
    {
        private const string RandomVec = "123456789qwertzuioasdfghjklyxcvbnmm";

        public static string Create32CharRandomString(int seed)
        {
            // try creating a string that describes this level 
            System.Text.StringBuilder levelIDstring = new System.Text.StringBuilder();
            levelIDstring.EnsureCapacity(60);

            return Create32CharRandomStringRecursive(levelIDstring, seed);
        }

        /// <summary>
        /// Each call appends eight characters salted by the current length, so four calls at
        /// lengths 0, 8, 16 and 24 give exactly 32 characters and the trim removes nothing. The
        /// trim only matters if the builder is passed in with characters already in it.
        /// </summary>
        private static string Create32CharRandomStringRecursive(System.Text.StringBuilder sb, int seed)
        {
            // base case: Special handling if string length is 32+x
            if (sb.Length >= 32)
            {
                sb.Remove(0, sb.Length - 32); // 0 = start
                return sb.ToString();
            }

            // recursive case
            int seedId = DoHashRecursive(seed + sb.Length, 1);

            int maxIndexVec = RandomVec.Length;
            for (int i = 0; i < 8; i++)
            {
                // For i = 0 the index is always 0, so every eight-character block starts with the
                // table's first character. The product can wrap silently under C#'s default
                // unchecked arithmetic.
                int index = (seedId * i) % maxIndexVec;
                // C#'s % keeps the sign of the dividend, so a negative remainder is made positive;
                // its size is already below the table length.
                if (index < 0) { index = System.Math.Abs(index) % maxIndexVec; }

                sb.Append(RandomVec[index]);
            }

            return Create32CharRandomStringRecursive(sb, seed);
        }

        // This function always returns the same random number for the same seed. 
        // It does not generate a bitwise random number - it is random-like for 
        // samples of similar keys. It generates highly dissimilar keys for small variations in the key (random seed).
        // It does not generate the same result for each platform, alas.
        public static int SimpleRandomHash(int seed, bool optionalValue = true)
        {
            // The flag shifts the seed by +1 or -1 before the 30 rounds, so SimpleRandomHash(s,
            // true) equals SimpleRandomHash(s + 2, false).
            seed = optionalValue ? seed + 1 : seed - 1;
            return DoHashRecursive(seed, 30);
        }

        /// <summary>
        /// C# binds + tighter than ^, so each round computes ((value * 123) + 7 * numIter) XOR
        /// 74869, with wrapping overflow. numIter counts down to 0, and the value after the last
        /// round is returned.
        /// </summary>
        private static int DoHashRecursive(int value, int numIter)
        {
            // base case
            if (numIter == 0) { return value; }

            // rec.again
            return DoHashRecursive((value * 123) + (7 * numIter) ^ 74869, numIter - 1);
        }

        // This function always returns the same random number for the same seed. 
        // It does not generate a bitwise random number - it is random-like for 
        // samples of similar keys. It generates highly dissimilar keys for small variations in the key (random seed).
        // It does not generate the same result for each platform, alas.
        public static int SimpleRandomHashV2(int seed, bool optionalValue = true)
        {
            seed = optionalValue ? seed + 1 : seed - 1;
            return DoHashRecursiveV2(seed, 30);
        }

        /// <summary>
        /// Same shape with other constants: each round is ((value * 9735) + (3 * numIter - 1)) XOR
        /// 35687, again counting numIter down to 0.
        /// </summary>
        private static int DoHashRecursiveV2(int value, int numIter)
        {
            // base case
            if (numIter == 0) { return value; }

            // rec.again
            return DoHashRecursiveV2((value * 9735) + (3 * numIter - 1) ^ 35687, numIter - 1);
        }

        public static class Cryptography
        {
            // <summary>
            // use base64 to encode array of bytes to display text format
            // </summary>
            private static string EncodeTo64(byte[] toEncode)
            {
                return Convert.ToBase64String(toEncode);
            }

            // <summary>
            // use base64 to decode array of bytes to display text format
            // </summary>
            private static byte[] DecodeFrom64(string encodedData)
            {
                byte[] decodedDataAsBytes = Convert.FromBase64String(encodedData) ;
                return decodedDataAsBytes;
            }


            // <summary>
            // Returns the input unchanged; no encryption is applied on this platform.
            // </summary>
            public static byte[] EncryptValue(byte[] input, string hashKey32Chars)
            {
                return input;
            }

            // <summary>
            // Returns the input decoded as UTF-8 text; no decryption is applied on this platform.
            // </summary>
            public static string DecryptValue(byte[] input, string hashKey32Chars)
            {
                // Because EncryptValue returns its input, decrypting the UTF-8 bytes of a string
                // gives the string back; the key argument is not used.
                return System.Text.Encoding.UTF8.GetString(input);
            }
        }
    }

}
