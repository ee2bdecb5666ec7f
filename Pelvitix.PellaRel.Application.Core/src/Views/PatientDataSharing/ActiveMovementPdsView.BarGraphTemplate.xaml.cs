/*
 * Builds a bar graph inside a fixed-height grid and returns the grid as the root of a data
 * template, styling the graph with colors looked up from resources. LoadDataTemplate creates the
 * grid, gives it its own name scope, then configures and binds the graph before adding it.
 * FindStaticResource resolves each color by scanning parentValues for the first visual element
 * that holds the key, and falls back to the application's resources.
 */
#pragma warning disable
namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    public partial class ActiveMovementPdsView : global::Microsoft.Maui.Controls.ContentPage
    {
        private sealed partial class rt
        {
            /// <summary>
            /// Each call builds a new grid and graph, so every templated item gets its own
            /// controls.
            /// </summary>
            internal object LoadDataTemplate()
            {
                global::Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl.BarGraph barGraph = new global::Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl.BarGraph();
                global::Microsoft.Maui.Controls.Grid grid = new global::Microsoft.Maui.Controls.Grid();
                // A separate name scope keeps names inside each created instance apart from the
                // page and from other instances.
                global::Microsoft.Maui.Controls.Internals.NameScope.SetNameScope(grid, new global::Microsoft.Maui.Controls.Internals.NameScope());
                grid.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill;
                grid.VerticalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill;
                grid.HeightRequest = 305.0;

                barGraph.AutomationId = "PDSBarGraph";
                // Visibility is bound rather than fixed, so it follows the binding context each
                // instance receives.
                barGraph.SetBinding(global::Microsoft.Maui.Controls.VisualElement.IsVisibleProperty, new global::Microsoft.Maui.Controls.Binding(""));
                barGraph.HorizontalOptions = global::Microsoft.Maui.Controls.LayoutOptions.Fill;
                // Colors are read once when the instance is built, so later changes to the
                // resource do not reach an existing graph.
                barGraph.TextColor = (global::Microsoft.Maui.Graphics.Color)FindStaticResource("");
                barGraph.LineColor = (global::Microsoft.Maui.Graphics.Color)FindStaticResource("");
                barGraph.BarColor = (global::Microsoft.Maui.Graphics.Color)FindStaticResource("");
                barGraph.MissingValueColor = (global::Microsoft.Maui.Graphics.Color)FindStaticResource("");
                barGraph.SetBinding(global::Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl.BarGraph.BarGraphSourceProperty, new global::Microsoft.Maui.Controls.Binding(""));
                barGraph.FlowDirection = global::Microsoft.Maui.FlowDirection.MatchParent;

                grid.Children.Add(barGraph);
                return grid;
            }

            private object FindStaticResource(string key)
            {
                if (parentValues != null)
                {
                    foreach (object value in parentValues)
                    {
                        // The first match in iteration order wins, so an earlier element's
                        // resource shadows later ones and the application's.
                        if (value is global::Microsoft.Maui.Controls.VisualElement element
                            && element.Resources != null
                            && element.Resources.TryGetValue(key, out object resource))
                        {
                            return resource;
                        }
                    }
                }

                // If the key is also absent here, the indexer throws instead of returning null.
                return global::Microsoft.Maui.Controls.Application.Current.Resources[key];
            }
        }
    }
}
