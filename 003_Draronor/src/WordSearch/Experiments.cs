/*
 * Holds the chosen ad-frequency experiment arm in a static field; until assigned it is
 * ThreeMinutes, value 0.
 */
using Draronor;
using WordSearch.Screens;

namespace WordSearch
{
    public static class Experiments
    {
        public enum AdMinuteFrequency
        {
            ThreeMinutes,
            FiveMinutes,
            SevenMinutes,
            TenMinutes,
            
            FiftyPercent
            
        }
        public static AdMinuteFrequency AdMinuteFrequencyExperiment;
    }
}
