using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Microsoft.Maui.Layouts;
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;

namespace Pelvitix.PellaRel.Application.Core.Views.Messages;

public partial class MessagesInboxOnBoardingView : ContentPage
{
    public MessagesInboxOnBoardingView()
    {
        InitializeComponent();
        // Runs after InitializeComponent, once the page's controls exist.
        InitializeOnBoardingGuide();
    }

    /// <summary>
    /// The walkthrough shows sample messages: the list takes no taps while the guide leads.
    /// </summary>
    private void InitializeOnBoardingGuide()
    {
        CollectionView.InputTransparent = true;
    }

    #region : On Boarding Guide Animations

    /// <summary>
    /// Returns the button's screen rectangle for the walkthrough highlight, using screen
    /// coordinates from the onboarding guide service.
    /// </summary>
    public Microsoft.Maui.Graphics.Rect GetSendTransmissionButtonArea(int index)
    {
        Microsoft.Maui.Graphics.Point absolutePosition = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, SendTransmissionButton);
        double height = SendTransmissionButton.Height;
        double y = absolutePosition.Y;

        var isIos = DeviceInfo.Platform.Equals(DevicePlatform.iOS);
        if (!isIos)
        {
            // Outside iOS only height and y are padded; X and width stay as measured, so a 40-high
            // button at y 100 yields height 56 at y 92.
            height += 16;
            y -= 8;
        }
        return new Microsoft.Maui.Graphics.Rect(absolutePosition.X, y, SendTransmissionButton.Width, height);
    }

    #endregion
}
