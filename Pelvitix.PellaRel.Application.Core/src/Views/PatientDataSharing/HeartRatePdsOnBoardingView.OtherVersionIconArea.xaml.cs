/*
 * Builds the on-screen rectangle of this page's information icon from its screen position,
 * obtained from the resolved onboarding guide service, and its current size.
 */
using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    public partial class HeartRatePdsOnBoardingView : ContentPage
    {
   public Rect GetInformationIconArea(int a)
{
              Point position = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, infoIcon);
              // Width and Height are the icon's laid-out size, so before layout they are -1.
              return new Microsoft.Maui.Graphics.Rect(position.X, position.Y, infoIcon.Width, infoIcon.Height);
    }
}
}
