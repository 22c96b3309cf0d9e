/*
 * Base for banner sources bound to one component type; ShouldUpdate gates redraws, and subclasses
 * place or remove the banner.
 */
using System;

namespace Draronor.Advertising
{
    public abstract class BannerAdProvider
    {
        Type componentType;

        public BannerAdProvider(Type componentType)
        {
            this.componentType = componentType;
        }

        public bool ShouldUpdate(JalviNoComponent component)
        {
            // The type must match exactly, so subclasses of componentType are rejected; the cast
            // throws if Game is not a JalviNo.
            return component.GetType() == componentType
                && component.Visible
                && component.Enabled
                && !((JalviNo)component.Game).IsTransitioning
                && component.ActiveChild == null;
        }

        public abstract void RemoveBanner();
        public abstract void UpdateBanner(JalviNoComponent component);

        protected static bool IsPortraitDrawMode(JalviNoComponent component)
        {
            // Equal height and width count as landscape.
            return component.DrawMode.BaseHeight > component.DrawMode.BaseWidth;
        }
    }
}
