/*
 * The view forwards a button tap, a second tap and the end of a GIF to command objects held on the
 * bound home page view model's connection status configuration. It also measures screen rectangles
 * around its labels for the onboarding guide. Both services are resolved once when the view is
 * constructed.
 */
using System;
using Pelvitix.PellaRel.Application.Core.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Microsoft.Maui;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService;

namespace Pelvitix.PellaRel.Application.Core.Views;

public partial class ConnectStatusView : ContentView
{
    /// <summary>
    /// Used only to get the current page, which the rectangle methods pass as the reference for
    /// screen coordinates.
    /// </summary>
    private readonly INavigationService _navigationService;
    private readonly IOnBoardingGuideService _onBoardingGuideService;

    public ConnectStatusView()
    {
        InitializeComponent();
        _navigationService = ViewModelLocator.Resolve<INavigationService>();
        _onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
    }

    private void Button_Clicked(object sender, EventArgs e)
    {
        // Any other binding context makes the tap do nothing.
        HomePageViewModel vm = this.BindingContext as HomePageViewModel;
        if (vm != null)
        {
            CustomCommand<bool> customCommand = vm.ConnectionStatusConfiguration.Command1;
            // The command's own Result is handed to its Handler as the argument.
            customCommand.Handler(customCommand.Result);
        }
    }

    private void Button2Tapped(object sender, EventArgs e)
    {
        HomePageViewModel vm = this.BindingContext as HomePageViewModel;
        if(vm != null)
        {
            CustomCommand<string> customCommand = vm.ConnectionStatusConfiguration.Command2;
            // With no Handler set, Result is called directly with an empty string.
            if (customCommand.Handler != null)
            {
                customCommand.Handler(customCommand.Result);
                return;
            }
            customCommand.Result(string.Empty);
        } 
    }

    public Microsoft.Maui.Graphics.Rect GetRectangularAreaOfActiveLabelContent()
    {
        var screenCoordinatesOfLabel = _onBoardingGuideService.GetScreenCoordinates(_navigationService.GetCurrentPage(), this.connectOrActiveSinceLabel);
        // The frame starts 30 left of the label to cover the icon and extends 10 past the label's
        // right edge. For example, a label at (100,200) sized 80x20 with a 24-wide icon gives
        // (70,195,144,30).
        Microsoft.Maui.Graphics.Rect frameRect = new Microsoft.Maui.Graphics.Rect(screenCoordinatesOfLabel.X - 30, screenCoordinatesOfLabel.Y - 5, connectOrActiveSinceLabel.Width + connectOrActiveSinceIcon.Width + 40, connectOrActiveSinceLabel.Height + 10);
        return frameRect;
    }

    public Microsoft.Maui.Graphics.Rect GetRectangularAreaOfLastCommunicationContent()
    {
        var screenCoordinatesOfLabel = _onBoardingGuideService.GetScreenCoordinates(_navigationService.GetCurrentPage(), this.lastCommunicationInfoLabel);
        // Adds 5 of padding on every side, so a label at (50,60) sized 120x18 gives
        // (45,55,130,28).
        Microsoft.Maui.Graphics.Rect frameRect = new Microsoft.Maui.Graphics.Rect(screenCoordinatesOfLabel.X - 5, screenCoordinatesOfLabel.Y - 5, lastCommunicationInfoLabel.Width + 10, lastCommunicationInfoLabel.Height + 10);
        return frameRect;
    }

    /// <summary>
    /// A finished GIF runs the same Command1 path as Button_Clicked.
    /// </summary>
    private void gifs_GifFinished_1(object sender, EventArgs e)
    {
        HomePageViewModel vm = this.BindingContext as HomePageViewModel;
        if (vm != null)
        {
            CustomCommand<bool> customCommand = vm.ConnectionStatusConfiguration.Command1;
            customCommand.Handler(customCommand.Result);
        }
    }
}
