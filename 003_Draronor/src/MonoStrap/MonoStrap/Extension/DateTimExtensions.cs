/*
 * Formats a duration for on-screen timers with two-digit minutes and seconds, adding whole hours
 * in front once an hour is reached, e.g. 1:02:03.
 */
using System;
using System.Globalization;  

namespace MonoStrap.MonoStrap.Extension
{
    public static class DateTimExtensions
    {
        public static string ToTimeFormatForGame(this TimeSpan timeSpan)
        {
            if (timeSpan.Hours < 1)
            {
                return string.Format(CultureInfo.InvariantCulture, "{0:mm\\:ss}", timeSpan);
            }
            else
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}:{1:mm\\:ss}", (int) timeSpan.TotalHours, timeSpan);
            }
        }
         
    }
} 
