using Microsoft.Maui.Controls.Shapes;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// A dashboard button: its picture (IconResource) over its title (Text), with a badge dot
    /// (IsBadgeVisible), bound to the button's data. The content is a Grid whose child 0 is the
    /// picture and child 2 the title, where the onboarding guide looks for them.
    /// </summary>
    public class DashboardTile : ContentView
    {
        public static readonly BindableProperty TitleHeightProperty =
            BindableProperty.Create(nameof(TitleHeight), typeof(double), typeof(DashboardTile), -1d,
                propertyChanged: (bindable, _, newValue) => ((DashboardTile)bindable)._title.HeightRequest = (double)newValue);

        private readonly Label _title = new Label { HorizontalTextAlignment = TextAlignment.Center };

        public DashboardTile()
        {
            var picture = new Image();
            picture.SetBinding(Image.SourceProperty, "IconResource");

            var badge = new Ellipse { Fill = Colors.Red, WidthRequest = 8, HeightRequest = 8, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Start };
            badge.SetBinding(VisualElement.IsVisibleProperty, "IsBadgeVisible");

            _title.SetBinding(Label.TextProperty, "Text");
            Grid.SetRow(_title, 1);

            var grid = new Grid
            {
                RowDefinitions = { new RowDefinition(GridLength.Star), new RowDefinition(GridLength.Auto) },
                Children = { picture, badge, _title },
            };
            this.SetBinding(IsEnabledProperty, "IsEnabled");
            Content = grid;
        }

        /// <summary>
        /// The height of the title; -1 (the default) lets the title take the height it needs.
        /// </summary>
        public double TitleHeight
        {
            get => (double)GetValue(TitleHeightProperty);
            set => SetValue(TitleHeightProperty, value);
        }
    }
}
