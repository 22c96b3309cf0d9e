using System;
using Microsoft.Xna.Framework;
using MonoStrap.UI;
using MonoStrap.UI.View;

namespace WordSearch.Tests.App
{
    [Collection(AppDataCollection.Name)]
    public class TweenerTests
    {
        // The game-over dialog pulses its progress letter with a ping-pong scale and LoopCount 2:
        // out to the target, back to the start, then the tween ends and reports completion once.
        [Fact]
        public void APingPongTweenGoesOutAndBackThenStops()
        {
            Tweener.Init();
            SceneNode node = new SceneNode();
            int completed = 0;
            float largest = 0;

            Tween tween = Tweener.Scale(node, new Vector2(2f), 1f).SetLoopPingPong().SetOnComplete(() => completed++);
            tween.LoopCount = 2;

            for (int frame = 0; frame < 10; frame++)
            {
                Tweener.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)));
                largest = Math.Max(largest, node.Scale.X);
            }

            Assert.Equal(2f, largest);
            Assert.Equal(Vector2.One, node.Scale);
            Assert.Equal(1, completed);
            Assert.False(tween.IsUsing);
        }

        // A single-value tween follows its curve: ease-out covers three quarters of the way in
        // the first half of its time.
        [Fact]
        public void AnEaseOutAlphaTweenIsThreeQuartersDoneAtHalfTime()
        {
            Tweener.Init();
            SceneNode node = new SceneNode();
            node.Opacity = 0f;

            Tweener.Alpha(node, 1f, 1f).SetTweenType(TweenType.EaseOutQuad);
            Tweener.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)));
            Tweener.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(0.5)));

            Assert.Equal(0.75f, node.Opacity, 3);
        }
    }
}
