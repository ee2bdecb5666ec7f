/*
 * Builds, in code, a graph view: a fixed-height grid holding one LinearGraph whose colors come
 * from application resources and whose data arrives through a binding. GetColorResource looks each
 * color up and throws when it cannot find one, so building fails rather than falling back to a
 * default.
 */
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Controls.LinearGraphControl;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

public partial class HeartRatePDSView : ContentPage
{
    private sealed partial class sb
    {
        /// <summary>
        /// Each call creates a fresh grid and graph, so every use gets its own instance.
        /// </summary>
        internal object LoadDataTemplate()
        {
            // Zero spacing lets the single graph fill the only cell.
            var graphContainer = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                HeightRequest = 305d,
                RowSpacing = 0d,
                ColumnSpacing = 0d
            };

            var linearGraph = new LinearGraph();
            linearGraph.SetValue(Element.AutomationIdProperty, "");
            linearGraph.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Fill);
            linearGraph.SetValue(View.VerticalOptionsProperty, LayoutOptions.Fill);
            linearGraph.TextColor = GetColorResource("");
            linearGraph.SetValue(LinearGraph.IsToolTipOnBarAvailableProperty, true);
            linearGraph.LineColor = GetColorResource("");
            linearGraph.FirstGraphColor = GetColorResource("");
            linearGraph.SecondGraphColor = GetColorResource("");
            linearGraph.MissingValueColor = GetColorResource("");
            // The binding sets no Source, so it resolves against the BindingContext the graph
            // inherits from its container.
            linearGraph.SetBinding(LinearGraph.LinearGraphSourceProperty, new Binding { Path = "" });

            graphContainer.Children.Add(linearGraph);

            return graphContainer;
        }

        /// <summary>
        /// Only Application.Current.Resources is searched; a value that is not a Color makes the
        /// cast throw.
        /// </summary>
        private static Color GetColorResource(string key)
        {
            var application = Microsoft.Maui.Controls.Application.Current;
            if (application != null && application.Resources.TryGetValue(key, out var value))
            {
                return (Color)value;
            }

            // Also reached when Application.Current is null.
            throw new KeyNotFoundException($"StaticResource not found for key {key}");
        }
    }
}
