using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.EducationProvider.Education;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox;
using Pelvitix.PellaRel.Domain.OnboardingProvider;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Controls;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;

public class SignUpSignInViewModel : ViewModelBase
{
    private PopUpNames _popUpName;

    private static ILogger _log
    {
        get
        {
            return Serilog.Log.Logger.ForContext("SourceContext", "Sign up or sign in", false);
        }
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SignUpSignInViewModel"/> class.
    /// </summary>
    public SignUpSignInViewModel()
    {
        _popUpName = PopUpNames.None;
        LoadMenu(MenuContexts.Unauthorized);
        RegisterMoveAppToBackgroundOnBackButton();
    }

    /// <summary>
    /// Gets the navigate to Clinic Location command.
    /// </summary>
    public ICommand NavigateToClinicLocation => new Command(async () => await HandleSignUpSignInButtonClicked());

    /// <summary>
    /// Gets the navigate to Before you begin screen command.
    /// </summary>
    public ICommand NavigateToBeforeYouBegin => new Command(async () => await HandleSetupYourDeviceButtonClicked());

    /// <summary>
    /// Gets the platform checks performed before sign up or sign in.
    /// </summary>
    private static List<PlatformCheckStatus> GetSignInPlatformChecks()
    {
        return new List<PlatformCheckStatus> { PlatformCheckStatus.CheckLocationAndBluetooth };
    }

    /// <summary>
    /// Handles the SignUpSignIn Button Clicked.
    /// </summary>
    private async Task HandleSignUpSignInButtonClicked()
    {
        await PerformPlatformStatusCheckAsync(OnNavigateToCLM, GetSignInPlatformChecks(), false);
    }

    /// <summary>
    /// Handles the Setup Your Device Button Clicked.
    /// </summary>
    private async Task HandleSetupYourDeviceButtonClicked()
    {
        await v_NavigationService.NavigateToAsync<BeforeYouBeginViewModel>();
    }

    /// <summary>
    /// Navigates to the clinic location screen once the platform check has succeeded.
    /// </summary>
    private async void OnNavigateToCLM(PlatformCheckStatus status)
    {
        if (status == PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS || status == PlatformCheckStatus.PLATFORM_CHECK_STATUS_USER_FEEDBACK_PRESENT)
        {
            _log.Information($"{nameof(OnNavigateToCLM)} Native platform check success");
            //handled composite signup/in flow, where all tasks for sign-up/in done.
            //Use case: Irrespective of sing-up or sign-in, redirect to CLM only if Native settings are off
            await v_NavigationService.NavigateToAsync<SignInClinicLocationViewModel>(true);           
        }else
        {
            _log.Debug(nameof(OnNavigateToCLM) + " Native platform status not sucesssfull. here is platform status {Status}", status);
        } 
    }

    /// <summary>
    /// Initializes the asynchronous.
    /// </summary>
    /// <param name="navigationData">The navigation data.</param>
    /// <returns>
    /// Awaitable task.
    /// </returns>
    public override Task InitializeAsync(object navigationData)
    {
        if (navigationData != null)
        {
            _popUpName = (PopUpNames)navigationData;
        }

        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// Handles the event when the page is appeared.
    /// </summary>
    public override void OnPageAppeared()
    {
        if (_popUpName != PopUpNames.None)
        {
            v_CrossPlatformService.InvokeOnMainThread(GeneratePendingPopUp);
        }

        base.OnPageAppeared();
    }

    /// <summary>
    /// Handles the event when the page is appeared.
    /// </summary>
    public override void OnPageAppeared(int screenContext)
    {
        if (_popUpName != PopUpNames.TransmissionMissedPopUp)
        {
            v_CrossPlatformService.InvokeOnMainThread(GeneratePendingPopUp);
        }

        base.OnPageAppeared();
    }

    /// <summary>
    /// Shows the pop-up passed in with the navigation data and resets it.
    /// </summary>
    private void GeneratePendingPopUp()
    {
        if (_popUpName == PopUpNames.SignUpSetupNotCompletedPopUp)
        {
            v_PopUpService.GeneratePopUp(_popUpName, null, null, new ErrorCodeContainer(ErrorCodes.NoMelvariaUuidsInTheVicinity));
        }
        else
        {
            v_PopUpService.GeneratePopUp(_popUpName);
        }
        _popUpName = PopUpNames.None;
    }
}
