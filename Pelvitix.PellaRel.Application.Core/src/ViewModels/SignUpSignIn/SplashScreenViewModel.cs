using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The first screen, shown while the app starts; the result of the loading process decides
    /// the next screen. When the notification cards that the loading process showed are closed,
    /// the patient's state decides it: the terms of use for a signed-in patient who has not agreed
    /// to them and the privacy statement of this version, then the screen of the patient's
    /// navigation action as at launch (the main screen for an enrolled patient), else sign-up or
    /// sign-in.
    /// </summary>
    public class SplashScreenViewModel : ViewModelBase
    {
        public override void HandlePlatformEvent(PlatformEvents events)
        {
            if (events == PlatformEvents.PlatformEvent_StartupFlowComplete)
            {
                ShowScreenForPatient();
                return;
            }

            base.HandlePlatformEvent(events);
        }

        private async void ShowScreenForPatient()
        {
            if (v_PellaRelUser.HasUserLoggedIn() && !v_PellaRelUser.UserAccountState.HasAgreedToTermsAndPrivacyStatementOf(v_CrossPlatformService.GetAppVersionInfo()))
            {
                await v_NavigationService.ReInitializeAsync<TermsOfUseViewModel>();
            }
            else if (v_PellaRelUser.HasUserLoggedIn())
            {
                switch (v_PellaRelUser.DetermineNavigationAction(v_PellaRelUser.UserAccountState, true))
                {
                    case NavigationAction.CheckMyEmail:
                        await v_NavigationService.ReInitializeAsync<RegisteredCheckEmailViewModel>();
                        break;
                    case NavigationAction.PendingSignUp:
                        await v_NavigationService.ReInitializeAsync<SignUpWaitingForEnrollmentViewModel>();
                        break;
                    default:
                        await v_NavigationService.ReInitializeAsync<MainTabbedPageViewModel>();
                        break;
                }
            }
            else
            {
                await v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>();
            }
        }
    }
}
