/*
 * Declares the bindable state of a picker wheel and holds no logic of its own. The items, the
 * chosen text and the text styling are only stored here, for whatever renders the control to read
 * and set.
 */
using System.Collections;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// A wheel of texts (ItemsSource) of which one is chosen (SelectedValue); the platform handler
    /// draws the wheel with TextColor, FontName and FontSize and sets SelectedValue as it turns.
    /// </summary>
    public class PickerControl : View
    {
        /// <summary>
        /// ItemsSource is a non-generic IList, so any list type can be bound; SelectedValue holds
        /// the chosen entry as a string.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(PickerControl), null);

        /// <summary>
        /// The binding is two-way by default, so a plain XAML binding carries a value set by the
        /// control back to the view model without naming the mode.
        /// </summary>
        public static readonly BindableProperty SelectedValueProperty =
            BindableProperty.Create(nameof(SelectedValue), typeof(string), typeof(PickerControl), null, BindingMode.TwoWay);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(PickerControl), null);

        public static readonly BindableProperty FontNameProperty =
            BindableProperty.Create(nameof(FontName), typeof(string), typeof(PickerControl), null);

        /// <summary>
        /// FontSize defaults to 0, and TextColor and FontName default to null; nothing here
        /// replaces these, so an unset size stays 0.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(double), typeof(PickerControl), 0d);

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public string SelectedValue
        {
            get => (string)GetValue(SelectedValueProperty);
            set => SetValue(SelectedValueProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public string FontName
        {
            get => (string)GetValue(FontNameProperty);
            set => SetValue(FontNameProperty, value);
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
    }
}
