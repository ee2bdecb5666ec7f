namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// A radio button drawn as an image; its triggers change the image when it is checked.
    /// </summary>
    public class CustomRadioButton : Image
    {
        public static readonly BindableProperty IsCheckedProperty = BindableProperty.Create(nameof(IsChecked), typeof(bool), typeof(CustomRadioButton), false);

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
    }
}
