using System;
using Microsoft.Xna.Framework;
using WordSearch.Helpers.MonoStrap.Helpers;

namespace WordSearch.Tests.App
{
    public class TimerHelperTests
    {
        private static GameTime Frame(int milliseconds)
        {
            return new GameTime(TimeSpan.Zero, TimeSpan.FromMilliseconds(milliseconds));
        }

        // The game-over dialog never resets its star-fall timer between falls, so each fall must
        // still wait a full interval: the timer fires once per interval and keeps the overshoot.
        [Fact]
        public void FiresOncePerIntervalWithoutAReset()
        {
            TimerHelper timer = new TimerHelper(1000);

            timer.Update(Frame(600));
            Assert.False(timer.IsTriggered());
            Assert.Equal(0.6f, timer.GetClampPercent(), 3);

            timer.Update(Frame(600));
            Assert.True(timer.IsTriggered());
            Assert.False(timer.IsTriggered());
            Assert.Equal(0.2f, timer.GetClampPercent(), 3);

            timer.Update(Frame(1900));
            Assert.True(timer.IsTriggered());
            Assert.True(timer.IsTriggered());
            Assert.False(timer.IsTriggered());
        }
    }
}
