/*
 * Sets the cell image's height to half the main display's width in device-independent units, less
 * 26, once at construction.
 */
using System.Diagnostics.CodeAnalysis;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.Education;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class EducationCell : ContentView
{
    public EducationCell()
    {
        InitializeComponent();

        double gridsize;
        var displayInfo = DeviceDisplay.Current.MainDisplayInfo;
        // Pixel width over density gives device-independent width: 1080 px at density 3 gives (360
        // - 26) / 2 = 167.
        gridsize = (displayInfo.Width / displayInfo.Density - 26) / 2;

        // Skips the request when the display is narrower than 26 units, which makes the result
        // zero or negative.
        if (EducationImg.Height != gridsize && gridsize > 0)
            EducationImg.HeightRequest = gridsize;
    }
}
