/*
 * Builds the heart rate graph for the onboarding view: a LinearGraph bound to HeartGraphValues and
 * placed alone in a grid 305 units high.
 */
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Pelvitix.PellaRel.Infrastructure.Utilities.DomainConfiguration;
using Pelvitix.PellaRel.Domain.Utils;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HeartRatePdsOnBoardingView : ContentPage
{
    private Grid CreateGraph()
    {
        // Colours come from the page's own Resources indexer, with no application-level fallback,
        // so each key must be defined on this page.
        var graph = new LinearGraph
        {
            AutomationId = AppConstants.HEART_RATE_PDS_ONBOARDING,
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            LineColor = (Color)Resources[Constants.Core.AccentColorKey],
            TextColor = (Color)Resources[Constants.Core.LabelTextColorKey],
            FirstGraphColor = (Color)Resources["FirstGraphColor"],
            SecondGraphColor = (Color)Resources["SecondGraphColor"],
            MissingValueColor = (Color)Resources[Constants.Core.AccentColorKey],
            DisplayLineBetweenPoints = false,
        };

        graph.SetBinding(LinearGraph.LinearGraphSourceProperty, "HeartGraphValues");

        var gridLayout = new Grid
        {
            HeightRequest = 305,
            VerticalOptions = LayoutOptions.Fill,
            HorizontalOptions = LayoutOptions.Fill,
            ColumnSpacing = 0,
            RowSpacing = 0,
            Children = { graph }
        };

        return gridLayout;
    }
}
