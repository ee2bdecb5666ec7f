/*
 * Returns screen rectangles for two controls of this view. The send area comes from a resolved
 * guide service, and the status area comes from a dependency-service coordinate fetcher.
 */
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using System.Drawing;

namespace Pelvitix.PellaRel.Application.Core.Views.Messages;

public partial class MessagesInboxOnBoardingView
{
    //Android/iOS Message Send control Area
    public Rect GetSendTransmissionButtonArea()
    {
        // Get screen coordinates
        var screenCoordinates = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, detailfollowup);
        var height = detailfollowup.Height;
        var yPosition = screenCoordinates.Y;

        if (DeviceInfo.Platform.Equals(DevicePlatform.iOS))
        {
            // On iOS the area grows 16 units in height and moves up 8, so it extends 8 past each
            // edge. For example, height 40 at Y 100 becomes height 56 at Y 92.
            height += 16;
            yPosition -= 8;
        }

        return new Rect(screenCoordinates.X, yPosition, detailfollowup.Width, height);
    }

    //Message Transmission Status control Area
    public Rect GetTransmissionStatusArea()
    {
        RectangleF contentFrame = DependencyService.Get<IViewLocationFetcher>().GetCoordinates(CollectionView, gdetailSection, false);

        // The height is fixed at 100 whatever the section's measured height. Only position and
        // width come from the fetched frame.
        return new Rect(contentFrame.X, contentFrame.Y, contentFrame.Width, 100);
    }
}
