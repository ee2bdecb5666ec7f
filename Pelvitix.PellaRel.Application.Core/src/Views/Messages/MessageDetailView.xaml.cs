/*
 * Code-behind for a message detail page that resizes its scroll container whenever the embedded
 * web view reports a content height change, capping it at 80% of the page height. It also gives an
 * onboarding guide a padded rectangle around the share button.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.Messages;

using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Controls.Xaml;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class MessageDetailView : ContentPage
{
    public MessageDetailView()
	{
	    InitializeComponent();
        // The handler is attached after InitializeComponent, since DetailWebView exists only once
        // the XAML is loaded.
        DetailWebView.ContentHeightChanged += DetailWebViewContentHeightChanged;
    }

    private void DetailWebViewContentHeightChanged(object sender, double e)
    {
            var crossPlatformService = ApplicationContainer.Resolve<ICrossPlatformService>();
            double height = 0;

            // Only Android adds the reported value to the current height. For example, a 500
            // container with e = 400 on a 1000-high page gives 900, which is capped to 800.
            if (crossPlatformService.GetMobilePlatform() == MobilePlatform.Android)
            {
                height = this.ScrollViewContainer.Height + e;
            }
            else
            {
                height = this.ScrollViewContainer.Height;
            }
            if (height > (this.Height * 0.8))
            {
                height = this.Height * 0.8;
            }
            this.ScrollViewContainer.HeightRequest = height;
    }

    public Rect GetShareContentArea()
    {
        var shareItemPoint = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, ShareButton);
        double shareItemHeight = this.ShareButton.Height;
        double shareItemWidth = this.ShareButton.Width;
        // For a button 40 wide at X = 200, the area starts at 140 and is 140 wide. It also extends
        // 8 above the button and 10 below it.
        return new Rect(shareItemPoint.X - (shareItemWidth * (1.5f)), shareItemPoint.Y - 8, shareItemWidth * (3.5f), shareItemHeight + 18);
    }
}
