/*
 * Extends the MAUI text entry with three bindable settings (border color, border width and cursor
 * color) so they can be set from XAML, styles or bindings. The class only stores these values
 * through the bindable property system and draws nothing itself.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class BorderEntry : Entry
    {
        #region things
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(
            nameof(BorderColor),
            typeof(Color),
            typeof(BorderEntry),
            Colors.Black);

        /// <summary>
        /// No default is given, so the width is 0 until set.
        /// </summary>
        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create(
            nameof(BorderWidth),
            typeof(int),
            typeof(BorderEntry));

        /// <summary>
        /// Without a default, CursorColor reads as null until assigned.
        /// </summary>
        public static readonly BindableProperty CursorColorProperty = BindableProperty.Create(
            nameof(CursorColor),
            typeof(Color),
            typeof(BorderEntry)
        );
        #endregion

        public Color BorderColor
        {
            set => SetValue(BorderColorProperty, value);
            get => (Color)GetValue(BorderColorProperty);
        }
        public int BorderWidth
        {
            set => SetValue(BorderWidthProperty, value);
            get => (int)GetValue(BorderWidthProperty);
        }
        public Color CursorColor
        {
            set => SetValue(CursorColorProperty, value);
            get => (Color)GetValue(CursorColorProperty);
        }
    }
}
