using CommunityToolkit.Maui.Behaviors;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Behaviors
{
    /// <summary>
    /// BindableIconTint
    /// </summary>
    public static class BindableIconTint
    {
        /// <summary>
        /// The tint color property
        /// </summary>
        public static readonly BindableProperty TintColorProperty =
            BindableProperty.CreateAttached("TintColor", typeof(Color), typeof(BindableIconTint), default(Color), propertyChanged: OnTintColorChanged);

        /// <summary>
        /// Gets the color of the tint.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <returns>color</returns>
        public static Color GetTintColor(BindableObject bindable)
        {
            return (Color)bindable.GetValue(TintColorProperty);
        }

        /// <summary>
        /// Sets the color of the tint.
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="value">The value.</param>
        public static void SetTintColor(BindableObject bindable, Color value)
        {
            bindable.SetValue(TintColorProperty, value);
        }

        /// <summary>
        /// Called when [tint color changed].
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private static void OnTintColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is View view)
            {
                var iconTintBehavior = false;
                foreach (var behavior in view.Behaviors)
                {
                    if (behavior is IconTintColorBehavior tintBehavior)
                    {
                        if (newValue == null)
                        {
                            view.Behaviors.Remove(tintBehavior);
                        }
                        else
                        {
                            tintBehavior.TintColor = (Color)newValue;
                        }

                        iconTintBehavior = true;
                        break;
                    }
                }

                if (!iconTintBehavior)
                {
                    view.Behaviors.Add(new IconTintColorBehavior { TintColor = (Color)newValue });
                }
            }
        }
    }
}
