using Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService;
using Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Home;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The home tab: the monitor's connection status, which the connection status service computes
/// from the phone's settings and the monitor's communication with the clinic (its last
/// transmission and whether one was missed). A missed transmission shows its page sheet; a first
/// visit starts the home walkthrough. The back button moves the app to the background.
/// </summary>
public class HomePageViewModel : ViewModelBase
{
    private ConnectionStatusConfiguration connectionStatusConfiguration;

    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(HomePageViewModel));

    public HomePageViewModel()
    {
        RegisterMoveAppToBackgroundOnBackButton();
    }

    public ConnectionStatusConfiguration ConnectionStatusConfiguration
    {
        get => connectionStatusConfiguration;
        set => SetProperty(ref connectionStatusConfiguration, value);
    }

    public override void OnPageAppeared()
    {
        base.OnPageAppeared();
        _ = RefreshConnectionStatusAsync();
        ShowMissedTransmissionOrWalkthrough();
    }

    public override async Task HandleLoadingProcessResult(LoadingEvaluationResult result)
    {
        await base.HandleLoadingProcessResult(result);
        await RefreshConnectionStatusAsync();
        v_CrossPlatformService.InvokeOnMainThread(ShowMissedTransmissionOrWalkthrough);
    }

    public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
    {
        base.HandleAppPlatformEvent(platformEvent);
        if (platformEvent is PlatformEvents.AppForeGround or PlatformEvents.BluetoothChange or PlatformEvents.NetworkChange)
        {
            _ = RefreshConnectionStatusAsync();
        }
    }

    /// <summary>
    /// The walkthrough follows the request for the notification permission, which a phone whose
    /// notifications are on has answered.
    /// </summary>
    public override async void StartOnBoardingHome()
    {
        var platformStatus = await v_PlatformStateService.PerformPlatformStateCheck();
        if (!v_PellaRelUser.UserAccountState.PushPermissionRequested && platformStatus?.IsPushNotificationEnabled == PlatfomStatuses.Enabled)
        {
            await v_PellaRelUser.UserAccountState.UpdatePushPermissionRequested(true);
        }

        v_CrossPlatformService.InvokeOnMainThread(() => ViewModelLocator.Resolve<OnboardingPopupHandler>()?.CheckAndInitiateHomeOnBoarding());
    }

    /// <summary>
    /// Computes the status from the phone's settings and the monitor's last transmissions, which
    /// are brought up to date from the patient gateway first.
    /// </summary>
    internal async Task RefreshConnectionStatusAsync()
    {
        try
        {
            var platformStatus = await v_PlatformStateService.PerformPlatformStateCheck();
            var lastTransmission = await GetLastTransmissionAsync();
            var status = new Status
            {
                Config = GetPlatformStatusConfig(platformStatus),
                IsAppOpen = true,
                IsLastDiscoveryTimestampDisplayed = lastTransmission.HasValue,
                HandlePermissionResult = isGranted => { _ = RefreshConnectionStatusAsync(); },
                HandleHelpAction = helpFileName => { _ = v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>(ConnectionStatusConfiguration?.HelpFileName); },
            };
            if (lastTransmission.HasValue)
            {
                status.FormattedNetworkLastConnected = new FormattedString { Spans = { new Span { Text = lastTransmission.Value.ToLocalTime().ToString("g", ApplyCultureInfo()) } } };
            }

            var configuration = await ViewModelLocator.Resolve<IConnectionStatusService>().EvaluateAppConnectionStatus(status);
            v_CrossPlatformService.InvokeOnMainThread(() => ConnectionStatusConfiguration = configuration);
        }
        catch (Exception exception)
        {
            Logger.Error(exception, "The connection status could not be computed");
        }
    }

    /// <summary>
    /// The phone's Bluetooth off comes first, then a transmission that the clinic missed.
    /// </summary>
    private PlatformStatusConfig GetPlatformStatusConfig(PlatformStatus platformStatus)
    {
        if (platformStatus?.IsBluetoothEnabled == PlatfomStatuses.Disabled)
        {
            return new BluetoothConfig(v_PlatformStateService.RequestSettings);
        }

        if (v_PellaRelUser.UserAccountState.DeviceCommunicationStatus?.MissedTransmission == true)
        {
            return new SyncTimeoutConfig(_ => DisplayTransmissionMissedPageSheet());
        }

        return null;
    }

    /// <summary>
    /// The date of the monitor's last transmission, if it has made one; a patient with one has
    /// done the first transmission.
    /// </summary>
    private async Task<DateTime?> GetLastTransmissionAsync()
    {
        var transmissionHistory = ViewModelLocator.Resolve<ITransmissionHistoryService>();
        var identity = v_PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge()?.CareLinkIdentity;
        if (identity != null)
        {
            await transmissionHistory.GetTransmissionHistoryFromCloud(identity, TriggerEventSource.AppMovedToForeground);
        }

        var transmissions = transmissionHistory.GetTransmissions().ToList();
        if (transmissions.Count == 0)
        {
            return null;
        }

        if (!v_PellaRelUser.UserAccountState.IsFirstTransmissionDone)
        {
            await v_PellaRelUser.UserAccountState.UpdateIsFirstTransmissionDone(true);
        }

        return transmissions.Max(transmission => transmission.TransmissionDate);
    }

    /// <summary>
    /// A missed transmission comes first: its sheet shows once, and the walkthrough waits until the
    /// patient is done with it.
    /// </summary>
    private void ShowMissedTransmissionOrWalkthrough()
    {
        if (v_ApplicationService.IsMissedTransmission)
        {
            if (!v_ApplicationService.IsMissedTransmissionDisplayed)
            {
                DisplayTransmissionMissedPageSheet();
            }

            return;
        }

        if (!v_NavigationService.CheckOpenedModal())
        {
            StartOnBoardingHome();
        }
    }
}
