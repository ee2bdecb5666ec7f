/*
 * Builds dashboard tiles for DashboardPage through a nested factory whose tiles start with a title
 * height of 60.
 */
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs;

public partial class DashboardPage : ContentPage
{
    private sealed class DashboardTileTemplate
    {
        internal object LoadDataTemplate()
        {
            // Each call creates a new tile, so returned tiles never share an instance.
            DashboardTile tile = new DashboardTile();
            tile.SetValue(DashboardTile.TitleHeightProperty, 60);
            return tile;
        }
    }
}
