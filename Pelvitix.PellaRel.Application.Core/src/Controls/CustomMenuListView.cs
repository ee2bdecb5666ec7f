namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// The list of the side menu; IsAccessible tells whether screen readers may reach its items.
    /// </summary>
    public class CustomMenuListView : ListView
    {
        public static readonly BindableProperty IsAccessibleProperty =
            BindableProperty.Create(nameof(IsAccessible), typeof(bool), typeof(CustomMenuListView), true);

        public bool IsAccessible
        {
            get => (bool)GetValue(IsAccessibleProperty);
            set => SetValue(IsAccessibleProperty, value);
        }
    }
}
