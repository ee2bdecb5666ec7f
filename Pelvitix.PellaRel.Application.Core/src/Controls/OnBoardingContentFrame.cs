/*
 * A Frame that stores an arrow direction and an arrow X coordinate as bindable properties, so both
 * can be bound or styled; the class itself only holds these values and does no drawing with them.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class OnBoardingContentFrame : Frame
    {
        /// <summary>
        /// Defaults to TOP and binds two-way by default, so a binding without an explicit mode also
        /// writes changes back to its source.
        /// </summary>
        public static readonly BindableProperty ArrowDirectionProperty = BindableProperty.Create(
             nameof(ArrowDirection),
             typeof(ArrowPosition),
             typeof(OnBoardingContentFrame),
             ArrowPosition.TOP,
             BindingMode.TwoWay
        );

        /// <summary>
        /// Defaults to 0 and binds one-way, from source to control only.
        /// </summary>
        public static readonly BindableProperty ArrowXCoordinateProperty = BindableProperty.Create(
             nameof(ArrowXCoordinate),
             typeof(double),
             typeof(OnBoardingContentFrame),
             default(double),
             BindingMode.OneWay
        );

        /// <summary>
        /// The accessor and bindings read and write the same stored value.
        /// </summary>
        public ArrowPosition ArrowDirection
        {
            get => (ArrowPosition)GetValue(ArrowDirectionProperty);
            set => SetValue(ArrowDirectionProperty, value);
        }
        public double ArrowXCoordinate
        {
            get => (double)GetValue(ArrowXCoordinateProperty);
            set => SetValue(ArrowXCoordinateProperty, value);
        }
    }
}
