/*
 * Computes where a view sits on the screen and opens or closes the onboarding guide popup.
 * GetScreenCoordinates walks up from a view through its parents, adding up their offsets.
 * ShowOnBoarding and CloseOnBoarding both resolve the popup service on each call. Show either
 * reconfigures the onboarding popup that is already open or builds a new one.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Microsoft.Maui.Controls;
using Serilog;
using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide
{
    public class OnBoardingGuideService : IOnBoardingGuideService
    {
        /// <summary>
        /// Builds a logger scoped to this service each time it is read, so log entries from here
        /// carry the service name as their source context.
        /// </summary>
        private ILogger Logger
        {
            get
            {
                return Log.ForContext(nameof(OnBoardingGuideService), "DependencyServices", false);
            }
        }

        /// <summary>
        /// The view must already have a parent, and every ancestor up to the page must be a
        /// VisualElement or sit directly under a Cell; otherwise the GetType call or the casts
        /// throw. For example, a view at (10, 5) inside a layout at (0, 100) that sits directly on
        /// the page gives (10, 105), because the page's own position is not added.
        /// </summary>
        public Point GetScreenCoordinates(Page page, VisualElement view)
        {
            var x = view.X;
            var y = view.Y;

            // A view parented directly by the App has no layout ancestors, so its own X and Y are
            // used unchanged.
            if (view.Parent.GetType() != typeof(App))
            {
                var element = (VisualElement)view.Parent;

                while (element != null)
                {
                    x += element.X;
                    y += element.Y;

                    // The walk stops below the page, so the page's offset is never added. A Cell
                    // is not a VisualElement, so the walk skips over it to the Cell's own parent.
                    if (element.Parent == null || element.Parent.GetType() == page.GetType())
                    {
                        element = null;
                    }
                    else if (element.Parent is Cell)
                        element = (VisualElement)element.Parent.Parent;
                    else 
                        element = (VisualElement)element.Parent;
                }
            }

            // On Android only, the top safe-area inset is subtracted from y.
            if (ViewModelLocator.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.Android)
            {
                y = y - DependencyService.Get<ISafeAreaHelper>().GetSafeArea().Top;
            }

            return new Point(x, y);
        }

        /// <summary>
        /// This method is used to show OnBoarding Guide control in the current active page
        /// </summary>
        /// <param name="config">On Boarding View Model object</param>
        public void ShowOnBoarding(OnBoardingViewConfiguration config)
        {
            IPopUpService popUpManager = ViewModelLocator.Resolve<IPopUpService>();
            OnBoardingControl popup = popUpManager.GetCurrentOnboardingPopUp();

            // If an onboarding popup is already showing, only its configuration is swapped, so no
            // second popup is stacked.
            if (popup != null)
            {
                popup.OnBoardingConfig = config;
            }
            else
            {
                Logger.Debug("OnBoardingGuideService::ShowOnBoarding");
                OnBoardingControl newPopup = new OnBoardingControl();
                newPopup.OnBoardingConfig = config;
                popUpManager.GenerateOnBoarding(newPopup);
            }
        }

        /// <summary>
        /// The isCompleted argument does not change what happens; the onboarding popup is closed by
        /// name either way.
        /// </summary>
        public void CloseOnBoarding(bool isCompleted = false)
        {
            Logger.Debug("OnBoardingGuideService::CloseOnBoarding");
            IPopUpService popUpManager = ViewModelLocator.Resolve<IPopUpService>();
            popUpManager.ClosePopUp(PopUpNames.OnBoarding);
        }
    }
}
