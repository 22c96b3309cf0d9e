/*
 * Replaces the current and default thread cultures with one built from the two-letter language
 * code of the device culture, mapping any Chinese to zh-Hans and any English to en-US.
 */
using System;
using System.Globalization;

namespace Draronor
{
    public class LocalizationFixHelper
    {
        /// <summary>
        /// A workaround for MonoGame to add localization.
        /// </summary>
        public static void FixLocalizations()
        {
            string curLoc = CultureInfo.CurrentCulture.Name;
            if (curLoc == null || curLoc.Length == 0)
                curLoc = "en";

            // Examples: fr-CA becomes fr, zh-TW becomes zh-Hans, and en-GB or an empty name
            // becomes en-US.
            curLoc = curLoc.ToLower().Substring(0, 2);
            if (curLoc.StartsWith("zh"))
            {
                curLoc = "zh-Hans";
            }

            if (curLoc.StartsWith("en"))
            {
                curLoc = "en-US";
            }

            CultureInfo ci = new CultureInfo(curLoc);
            CultureInfo.CurrentCulture = ci;
            CultureInfo.CurrentUICulture = ci;
            CultureInfo.DefaultThreadCurrentCulture = ci;
            CultureInfo.DefaultThreadCurrentUICulture = ci;
        }
    }
}
