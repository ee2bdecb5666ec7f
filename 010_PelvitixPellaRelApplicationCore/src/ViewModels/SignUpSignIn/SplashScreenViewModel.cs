using System.Reactive.Linq;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The first screen, shown while the app starts. When the loading process of the launch has
    /// passed, or the notification cards it showed are closed, the patient's state decides the next
    /// screen: the main screen for a signed-in patient, else sign-up or sign-in. A launch that did
    /// not pass is handled by the app.
    /// </summary>
    public class SplashScreenViewModel : ViewModelBase
    {
        private readonly IDisposable loadingSubscription;

        public SplashScreenViewModel()
        {
            loadingSubscription = v_ApplicationService.LoadingProcessCompleted
                .Where(result => result.LoadingEvaluationStatus == LoadingEvaluationStatus.CompletedAndPassed && result is not LoadingEvaluationResultExtended { Messages.Count: > 0 })
                .Subscribe(_ => v_CrossPlatformService.InvokeOnMainThread(ShowScreenForPatient));
        }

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
            loadingSubscription.Dispose();
            if (v_PellaRelUser.HasUserLoggedIn())
            {
                await v_NavigationService.ReInitializeAsync<MainTabbedPageViewModel>();
            }
            else
            {
                await v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>();
            }
        }
    }
}
