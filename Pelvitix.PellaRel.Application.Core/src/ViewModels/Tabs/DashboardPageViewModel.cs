/*
 * Builds the dashboard's tiles from the feature configuration service's dashboard items each time
 * the page appears, and turns a tile tap into navigation by its feature id. Sending a transmission
 * runs a chain of modal page sheets whose button callbacks decide the next step. The chain ends in
 * the monitor's manual transmission when the monitor can start one. After the page has appeared,
 * the dashboard walkthrough opens while its onboarding status is NotStarted. The constructor
 * registers the back button to move the app to the background.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Application.Core.ViewModels.Education;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Pelvitix.PellaRel.Application.Core.ViewModels.PhysicalActivity;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory.Interfaces;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;

/// <summary>
/// The dashboard tab: a tile for each feature that the feature configuration gives the patient's
/// device type, each opening its screen; sending a transmission asks first through the manual
/// transmission sheets. Its first visit starts the dashboard walkthrough. The back button moves the
/// app to the background.
/// </summary>
public class DashboardPageViewModel : ViewModelBase
{
    private ObservableCollection<DashboardButtonInfo> dashboardButtons = new ObservableCollection<DashboardButtonInfo>();
    private bool isSecondaryDeviceBannerVisible;

    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(DashboardPageViewModel));

    public DashboardPageViewModel()
    {
        RegisterMoveAppToBackgroundOnBackButton();
    }

    /// <summary>
    /// A dashboard tile: the feature it opens, its picture and its title.
    /// </summary>
    public class DashboardButtonInfo
    {
        /// <summary>
        /// Chooses the navigation in OpenFeatureAsync.
        /// </summary>
        public FeatureIdentifier Id { get; set; }

        public string IconResource { get; set; }

        public string Text { get; set; }

        public bool IsEnabled { get; set; }

        public string ImageAutomationId { get; set; }

        public string TextAutomationId { get; set; }

        public bool IsBadgeVisible { get; set; }
    }

    /// <summary>
    /// Set from outside, and passed to the walkthrough as its navigation data.
    /// </summary>
    public MainTabbedPageViewModel MainTabbedPageVM { get; set; }

    public ObservableCollection<DashboardButtonInfo> DashboardButtons
    {
        get => dashboardButtons;
        set => SetProperty(ref dashboardButtons, value);
    }

    /// <summary>
    /// The phone is not the one that records symptoms on the monitor.
    /// </summary>
    public bool IsSecondaryDeviceBannerVisible
    {
        get => isSecondaryDeviceBannerVisible;
        set => SetProperty(ref isSecondaryDeviceBannerVisible, value);
    }

    /// <summary>
    /// Each read returns a new command, which routes a tap to OpenFeatureAsync with its tile.
    /// </summary>
    public ICommand DashboardButtonCommand => new Command<DashboardButtonInfo>(async button => await OpenFeatureAsync(button));

    public ICommand RecordSymptomCommand => new Command(RecordSymptom);

    public ICommand SecondaryDeviceBannerCommand => new Command(OpenSecondaryDeviceBanner);

    public override void OnPageAppearing(object sender, EventArgs e)
    {
        base.OnPageAppearing(sender, e);
        LoadDashboardItems();
    }

    public override void OnPageAppeared()
    {
        base.OnPageAppeared();
        // The walkthrough is skipped while another modal is open; the check repeats each time the
        // page appears.
        if (ViewModelLocator.Resolve<IOnboardingStatusProvider>().GetOnboardingStatus(OnboardingWorkflow.DashboardScreen) == OnboardingStatus.NotStarted && !v_NavigationService.CheckOpenedModal())
        {
            _ = v_NavigationService.NavigateToAsync<DashboardPageOnboardingViewModel>(MainTabbedPageVM);
        }
    }

    internal void LoadDashboardItems()
    {
        // A null list from the service becomes an empty one, so the dashboard shows no tiles
        // rather than failing.
        var items = v_FeatureConfigurationService.GetDashboardItems(v_FeatureConfigurationService.GetFeatureConfigurationParameters()) ?? new();
        // The items are turned into tiles by DashboardPageOnboardingViewModel's static
        // DashboardItemsToButtonInfos.
        DashboardButtons = new ObservableCollection<DashboardButtonInfo>(DashboardPageOnboardingViewModel.DashboardItemsToButtonInfos(items));
        var symptomMarking = v_PellaRelUser.UserAccountState.SymptomMarking;
        // The banner needs the symptom-marking tile and a symptom-marking state other than Active
        // or Pending. With the tile and an Active state it stays hidden; without the tile it is
        // hidden whatever the state.
        IsSecondaryDeviceBannerVisible = DashboardButtons.Any(button => button.Id == FeatureIdentifier.SymptomMarkingOption) && symptomMarking != SymptomMarkingStatus.Active && symptomMarking != SymptomMarkingStatus.Pending;
        Logger.Information("Dashboard tiles: {Tiles}", string.Join(",", DashboardButtons.Select(button => button.Id)));
    }

    private Task OpenFeatureAsync(DashboardButtonInfo button)
    {
        // A null tile gives a null id, which matches no case, so nothing opens; ids without a case
        // behave the same way.
        switch (button?.Id)
        {
            case FeatureIdentifier.VitalSigns:
            // Both vitals ids open the same screen.
            case FeatureIdentifier.VitalsScreen:
                return v_NavigationService.NavigateToAsync<MyVitalsMainPageViewModel>();
            case FeatureIdentifier.PhysicalActivity:
                return v_NavigationService.NavigateToAsync<PhysicalActivityMainPageViewModel>();
            case FeatureIdentifier.SymptomJournal:
                return v_NavigationService.NavigateToAsync<SymptomJournalMainViewModel>();
            case FeatureIdentifier.Messages:
                return v_NavigationService.NavigateToAsync<MessagesInboxViewModel>();
            case FeatureIdentifier.Education:
                return v_NavigationService.NavigateToAsync<EducationCategoryViewModel>();
            case FeatureIdentifier.PatientDataSharing:
                // Sharing is acknowledged once, on its page sheet, which then opens the data summary.
                return v_PellaRelUser.UserAccountState.IsPatientDataAcknowledged ? v_NavigationService.NavigateToAsync<DataSummaryViewModel>() : v_NavigationService.NavigateToModalAsync<AcknowledgementViewModel>();
            case FeatureIdentifier.SendATransmission:
                return SendATransmissionAsync();
            case FeatureIdentifier.SymptomMarkingOption:
                // Symptom recording navigates without being awaited, so the returned task
                // completes at once.
                RecordSymptom();
                break;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// A transmission already sent today asks whether to send another; then the patient is asked
    /// whether the clinic knows, and told to consult the clinic when it does not.
    /// </summary>
    private Task SendATransmissionAsync()
    {
        var today = DateTime.Now.Date;
        // Transmission dates are compared in local time. A transmission at 23:30 UTC, on a phone
        // two hours ahead, counts as the next day.
        if (ViewModelLocator.Resolve<ITransmissionHistoryService>().GetTransmissions().Any(transmission => transmission.TransmissionDate.ToLocalTime().Date == today))
        {
            // The returned task covers only the opening of the sheet. The answer arrives later in
            // the callback, and any answer other than Yes ends the flow.
            return v_NavigationService.NavigateToModalAsync<SendAnotherTransmissionConfirmationPageSheetViewModel>(null, buttonId =>
            {
                if (buttonId == PopupButtonId.Yes)
                {
                    _ = AskWhetherTheClinicKnowsAsync();
                }
            });
        }

        return AskWhetherTheClinicKnowsAsync();
    }

    private Task AskWhetherTheClinicKnowsAsync()
    {
        // Yes starts the transmission; any other answer opens the sheet that tells the patient to
        // consult the clinic.
        return v_NavigationService.NavigateToModalAsync<DoesYourClinicKnowConfirmationPageSheetViewModel>(null, buttonId =>
        {
            if (buttonId == PopupButtonId.Yes)
            {
                StartManualTransmission();
            }
            else
            {
                _ = v_NavigationService.NavigateToModalAsync<ConsultYourClinicConfirmationPageSheetViewModel>(null);
            }
        });
    }

    /// <summary>
    /// The monitor sends its data when it can, while the patient stays close; else the patient is
    /// told that it cannot be sent now.
    /// </summary>
    private void StartManualTransmission()
    {
        // A monitor that is not an IOrionDeviceMonitor, or no monitor at all, is only logged, and
        // the patient sees nothing more.
        if (v_ApplicationService.GetDeviceMotitorByDeviceCommunicationId(DeviceCommunicationId) is not IOrionDeviceMonitor orionDeviceMonitor)
        {
            Logger.Information("No monitor of the patient's device {DeviceCommunicationId} to send a transmission", DeviceCommunicationId);
            return;
        }

        if (orionDeviceMonitor.CanPerformManualTransmission())
        {
            // The transmission is started before the stay-close sheet opens.
            orionDeviceMonitor.InitiateManualTransmission();
            _ = v_NavigationService.NavigateToModalAsync<StayCloseToTransmissionPageSheetViewModel>(null);
        }
        else
        {
            // The sheet gets the SessionConfirmationPending error code when the monitor cannot
            // transmit now.
            _ = v_NavigationService.NavigateToModalAsync<TransmissionCannotBeSentPageSheetViewModel>(new ErrorCodeContainer(ErrorCodes.SessionConfirmationPending));
        }
    }

    private void RecordSymptom()
    {
        // Not awaited. RecordSymptom is shared by the symptom-marking tile and the record-symptom
        // command.
        _ = v_NavigationService.NavigateToAsync<SymptomMarkingViewModel>();
    }

    private void OpenSecondaryDeviceBanner()
    {
        _ = v_NavigationService.NavigateToAsync<SymptomMarkingNotPrimaryDeviceViewModel>();
    }
}
