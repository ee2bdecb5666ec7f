/*
 * Computes a square screen rectangle around the dashboard tile that matches a feature identifier,
 * for the onboarding guide to highlight. GetHighlightTileArea asks GetDashboardTile for the tile.
 * That method reads the list view's TemplatedItems by reflection and passes each bound cell to
 * GetDashboardTileGridViewCell, which matches tiles by their DashboardButtonInfo Id. Screen
 * coordinates come from the resolved IOnBoardingGuideService, and the result is cropped at the
 * bottom container.
 */
using CommunityToolkit.Maui.Core;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using System.Collections;
using System.Reflection;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs
{
    public partial class DashboardOnboardingView : ContentPage
    {
        public DashboardOnboardingView()
        {
            InitializeComponent();
            // Sizes the indicator to a quarter of the main page width, so a 400-wide page gives
            // 100.
            this.IndicatorBoxView.WidthRequest = Microsoft.Maui.Controls.Application.Current.MainPage.Width / 4;
        }
        public Rect GetHighlightTileArea(FeatureIdentifier featureIdentifier)
        {
            var service = ViewModelLocator.Resolve<IOnBoardingGuideService>();
            var dashboardTile = GetDashboardTile(featureIdentifier);
            if (dashboardTile != null)
            {
                // Expects the tile content to be a Grid with the image at child 0 and the eyebrow
                // at child 2; any other layout makes this cast or the later reads fail.
                var imageContainer = (Grid)dashboardTile.Content;
                var imageView = imageContainer.Children[0] as VisualElement;
                var eyeBrow = imageContainer.Children[2] as VisualElement;
                var imageViewPoint = service.GetScreenCoordinates(this, imageView);
                var eyeBrowPoint = service.GetScreenCoordinates(this, eyeBrow);
                // Builds a box from the leftmost of image and eyebrow to the eyebrow's bottom,
                // padded by 5 on each side, which is why 10 is added to the sizes.
                var x = (imageViewPoint.X < eyeBrowPoint.X ? imageViewPoint.X : eyeBrowPoint.X) - 5;
                var y = imageViewPoint.Y - 5;
                var imageHeight = eyeBrowPoint.Y + eyeBrow.Height - imageViewPoint.Y + 10;
                var weekViewWidth = eyeBrow.Width > imageView.Width ? eyeBrow.Width : imageView.Width;
                weekViewWidth += 10;

                // Takes the longer side as the square's size so the highlight is square.
                var squareSize = weekViewWidth > imageHeight ? weekViewWidth : imageHeight;

                // Shifts the origin to keep the content centred, so a width of 110 and a height of
                // 150 give a square of 150 and move x left by 20.
                x = x - (squareSize - weekViewWidth) / 2;
                y = y - (squareSize - imageHeight) / 2;

                var point = new Point(x, y);

                //Screen size calculation when screen size is smaller than an onboarding target view.
                var xyCoordinate = service.GetScreenCoordinates(this, BottomContainer);
                weekViewWidth = squareSize;
                imageHeight = squareSize;
                // Keeps the square width but cuts the height so the highlight ends at the top of
                // the bottom container.
                if (point.Y + squareSize > xyCoordinate.Y)
                {
                    imageHeight = xyCoordinate.Y - point.Y;
                }
                return new Rect(point.X, point.Y, weekViewWidth, imageHeight);
            }
            // No matching tile yields an empty rectangle at the origin.
            return new Rect();
        }

        private DashboardTile GetDashboardTile(FeatureIdentifier featureIdentifier)
        {
            // Reads the property by its exact name; if it is absent or not a cell sequence, no
            // tile is found.
            var viewCells = DashboardListView.GetType().GetRuntimeProperties()
                .FirstOrDefault(x => x.Name.Equals("TemplatedItems",
                    StringComparison.Ordinal))?.GetValue(DashboardListView) as IEnumerable<Cell>;

            if (viewCells != null)
            {
                foreach (var viewCell in viewCells)
                {
                    if (viewCell.BindingContext != null)
                    {
                        // Each cell with a binding context is searched until a matching tile is
                        // found.
                        var dashboardTile = GetDashboardTileGridViewCell(viewCell as ViewCell, featureIdentifier);
                        if (dashboardTile != null)
                        {
                            return dashboardTile;
                        }
                    }
                }
            }
            return null;
        }

        private DashboardTile GetDashboardTileGridViewCell(ViewCell viewCell, FeatureIdentifier featureIdentifier)
        {
            // Only direct DashboardTile children of a Grid cell view are searched.
            var dashboardTiles = (viewCell.View as Grid)?.Children.OfType<DashboardTile>();
            if (dashboardTiles != null && dashboardTiles.Any())
            {
                foreach (var dashboardTile in dashboardTiles)
                {
                    if (dashboardTile.Content != null && dashboardTile.BindingContext is DashboardPageViewModel.DashboardButtonInfo)
                    {
                        var bindingContext = dashboardTile.BindingContext as DashboardPageViewModel.DashboardButtonInfo;
                        // The first tile whose Id equals the requested feature is returned.
                        if (bindingContext != null && bindingContext.Id == featureIdentifier)
                        {
                            return dashboardTile;
                        }
                    }
                }
            }
            return null;
        }
    }
}
