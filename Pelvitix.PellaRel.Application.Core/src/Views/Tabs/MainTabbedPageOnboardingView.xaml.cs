/*
 * A page that reports screen rectangles around its own controls (profile menu image, connection
 * status area, tab bar and several labels) so an onboarding walkthrough can highlight them. Each
 * method asks the onboarding guide service for a control's screen position, then pads that
 * control's size by fixed margins. Some positions are measured against this page and others
 * against the navigation service's current page.
 */
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Views.Tabs;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MainTabbedPageOnboardingView : ContentPage
{
    private readonly INavigationService _navigationService;
    private readonly IOnBoardingGuideService _onBoardingGuideService;

    /// <summary>
    /// Constructor
    /// </summary>
    public MainTabbedPageOnboardingView()
    {
        InitializeComponent();
        _navigationService = ViewModelLocator.Resolve<INavigationService>();
        _onBoardingGuideService = ViewModelLocator.Resolve<IOnBoardingGuideService>();
        // Sized once, to a quarter of the main page width (an 800-wide page gives 200); it is not
        // updated on later resizes. Application.Current and MainPage must be set when the page is
        // built.
        backgroundView.WidthRequest = Microsoft.Maui.Controls.Application.Current!.MainPage!.Width / 4;
    }

    /// <summary>
    /// On window size allocate
    /// </summary>
    /// <param name="width">width of window</param>
    /// <param name="height">height of window</param>
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Only on Android, and only when the binding context is the onboarding view model, is the
        // view model told about the new size.
        if (DeviceInfo.Platform == DevicePlatform.Android && BindingContext is MainTabbedPageOnboardingViewModel mainTabbedPageOnboardingViewModel)
        {
            mainTabbedPageOnboardingViewModel.HandleSizeAllocation();
        }
    }

    /// <summary>
    /// Get profile menu rectangle area
    /// </summary>
    public Rect GetProfileMenuArea()
    {
        Point topLeftPoint = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, profileMenuImg);

        // Adds a 2-unit margin on every side: a 40x40 image at (100,50) gives (98,48,44,44).
        return new Rect(topLeftPoint.X - 2, topLeftPoint.Y - 2, profileMenuImg.Width + 4, profileMenuImg.Height + 4);
    }
    
    /// <summary>
    /// Get Connection status rectangle area
    /// </summary>
    public Rect GetConnectionStatusArea()
    {
        IOnBoardingGuideService service = ViewModelLocator.Resolve<IOnBoardingGuideService>();

        var topLeftCorner = service.GetScreenCoordinates(this, connectedStatusContainer);
        var bottomRightCorner = service.GetScreenCoordinates(this, tabbedContainer);
        double height;
        // Keeps the highlight from running into the tab bar. With the status area at Y=500, height
        // 60 and the tab bar at Y=540, 562 > 540, so the height becomes 40.
        if(topLeftCorner.Y + connectedStatusContainer.Height + 2 <= bottomRightCorner.Y)
        {
            height = connectedStatusContainer.Height + 2;
        }
        else
        {
            height = bottomRightCorner.Y - topLeftCorner.Y;
        }
        return new Rect(topLeftCorner.X - 2, topLeftCorner.Y - 2, connectedStatusContainer.Width + 2 , height);
    }
    
    /// <summary>
    /// Get Tabs rectangle area
    /// </summary>
    public Rect GetTabNavigationArea()
    {
        var topLeftCorner = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, tabbedContainer);

        // Spans the full screen width from just above the tab bar. With ScreenHeight 800 and tab Y
        // 700, the rectangle starts at 698 and is 98 tall.
        return new Rect(0, topLeftCorner.Y - 2, App.ScreenWidth, App.ScreenHeight - topLeftCorner.Y - 2);
    }

    /// <summary>
    /// Get rectangular area of active label content present in views
    /// </summary>
    public Rect GetRectangularAreaOfActiveLabelContent()
    {
        // Measured against the navigation service's current page rather than this page.
        Point topLeftPoint = _onBoardingGuideService.GetScreenCoordinates(_navigationService.GetCurrentPage(), walkthroughActiveLabel);

        return new Rect(topLeftPoint.X - 8, topLeftPoint.Y, walkthroughActiveLabel.Width + 60, walkthroughActiveLabel.Height + 5);
    }

    /// <summary>
    /// Get rectangular area of last communication label content present in views
    /// </summary>
    public Rect GetRectangularAreaOfLastCommunicationContent()
    {
        Point topLeftPoint = _onBoardingGuideService.GetScreenCoordinates(_navigationService.GetCurrentPage(), walkthroughActiveLabel);
        Point lastCommPoint = _onBoardingGuideService.GetScreenCoordinates(_navigationService.GetCurrentPage(), walkthroughLastCommunicationLabel);

        // The top comes from the active label and the left from the last-communication label. The
        // height adds the labels' layout Y gap to the last label's height, then 10 on Android or
        // -5 elsewhere. For a gap of 30 and height 20, that gives 60 on Android and 45 elsewhere.
        return new Rect(lastCommPoint.X - 10, topLeftPoint.Y - 5, walkthroughLastCommunicationLabel.Width + 20, walkthroughLastCommunicationLabel.Y - walkthroughActiveLabel.Y + walkthroughLastCommunicationLabel.Height + (DeviceInfo.Platform == DevicePlatform.Android ? 10 : -5));
    }

    public Rect GetRectangularAreaOfTellMeMoreLabelContent()
    {
        Point topLeftPoint = _onBoardingGuideService.GetScreenCoordinates(_navigationService.GetCurrentPage(), tapTellMeMoreLabel);
        // The box reaches 35 left and 10 right of the label, plus 5 above and 5 below.
        Rect rectangle = new Rect(topLeftPoint.X - 35, topLeftPoint.Y - 5, tapTellMeMoreLabel.Width + 45, tapTellMeMoreLabel.Height + 10);
        return rectangle;
    }
}
