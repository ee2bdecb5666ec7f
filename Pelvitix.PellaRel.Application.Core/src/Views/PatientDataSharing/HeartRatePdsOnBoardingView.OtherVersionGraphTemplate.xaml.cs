/*
 * Builds a data template whose content is a fixed-height grid holding a heart-rate bar graph bound
 * to the view model's HeartRateOverviews. The template factory builds the grid, the grid builder
 * adds the graph, and the graph builder reads its colors through the resource lookup, which checks
 * page resources before application resources.
 */
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Pelvitix.PellaRel.Application.Core.PatientDataSharing.ViewModels;
using Pelvitix.PellaRel.Infrastructure.Utilities.Constants;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

/// <summary>
///     Class HeartRatePdsOnBoardingView.
/// </summary>
public partial class HeartRatePdsOnBoardingView : ContentPage
{
    private DataTemplate CreateHeartRateBarGraphTemplate()
    {
        // The factory runs each time the template is instantiated, so every use gets its own grid
        // and graph.
        return new DataTemplate(SetHeartRateBarGraphProperties);
    }

    private LinearGraph SetHeartRateBarGraph()
    {
        LinearGraph heartRateBarGraph = new LinearGraph
        {
            AutomationId = "HeartRateBarGraphAutomationID",
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            TextColor = GetColorResource(ColorConstants.GraphTextColor),
            IsToolTipOnBarAvailable = true,
            LineColor = GetColorResource(ColorConstants.GraphLineSecondary),
            FirstGraphColor = GetColorResource(ColorConstants.HeartRatePdsMaxColor),
            SecondGraphColor = GetColorResource(ColorConstants.HeartRatePdsMinColor),
            MissingValueColor = GetColorResource(ColorConstants.GraphLineSecondary)
        };
        // With no Source set, the path resolves against whatever BindingContext the graph
        // inherits.
        heartRateBarGraph.SetBinding(LinearGraph.LinearGraphSourceProperty, new Binding
        {
            Path = nameof(HeartRatePdsOnBoardingViewModel.HeartRateOverviews)
        });
        return heartRateBarGraph;
    }

    private Grid SetHeartRateBarGraphProperties()
    {
        Grid containerGrid = new Grid
        {
            HorizontalOptions = LayoutOptions.Fill,
            VerticalOptions = LayoutOptions.Fill,
            HeightRequest = 305,
            RowSpacing = 0,
            ColumnSpacing = 0
        };

        containerGrid.Children.Add(SetHeartRateBarGraph());
        return containerGrid;
    }

    private Color GetColorResource(string key)
    {
        // A key found on the page wins; otherwise the application dictionary indexer is used, and
        // either cast fails if the resource is not a Color.
        if (Resources.TryGetValue(key, out object value))
        {
            return (Color)value;
        }

        return (Color)Microsoft.Maui.Controls.Application.Current.Resources[key];
    }
}
