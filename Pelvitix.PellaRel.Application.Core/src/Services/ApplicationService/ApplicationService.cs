/*
 * Holds the app-wide state that screens and services share: the loading process with its progress
 * flag and published result, the signed-in patient's device and session flags, the message
 * filters, and background scheduling. A launch, a sign-in or the end of onboarding runs
 * PerformQuickLoadingProcess. It evaluates the app status, publishes the result on
 * LoadingProcessCompleted, and fetches messages when a cartridge is known. Collaborators not given
 * to the constructor are resolved through ViewModelLocator on each use, so the class also works
 * when built with nulls.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.BackgroundTask;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.ClinicProvider;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.GalaxyDeviceBase;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Services.ApplicationService
{
    /// <summary>
    /// The app's running state: the loading process and its result, the signed-in patient's
    /// device, the flags the screens share, and the background work.
    /// </summary>
    public class ApplicationService : IApplicationService
    {
        private readonly ILoadingService _loadingService;
        private readonly IPellaRelUser _pellaRelUser;
        private readonly IPlatformStateEvents _platformStateEvents;
        private readonly IBackgroundTaskSchedulerService _backgroundTaskSchedulerService;
        /// <summary>
        /// Holds one start time per workflow: starting again overwrites it, and a stop removes it,
        /// so each start is logged at most once.
        /// </summary>
        private readonly ConcurrentDictionary<TouchEventWorkflow, DateTime> _tapStartTimes = new ConcurrentDictionary<TouchEventWorkflow, DateTime>();
        /// <summary>
        /// Goes from NotStarted to Running when a loading run begins and to Completed when it ends;
        /// IsAppInLaunchProcess is true only in between.
        /// </summary>
        private LoadingServiceState _loadingServiceState = LoadingServiceState.NotStarted;
        /// <summary>
        /// Guid.Empty means unset, which makes DeviceCommunicationId fall back to the saved
        /// cartridge.
        /// </summary>
        private Guid _deviceCommunicationId;

        private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(ApplicationService));

        /// <summary>
        /// Services that are null are taken from the application container when used.
        /// </summary>
        public ApplicationService(ILoadingService loadingService, IPellaRelUser pellaRelUser, IPlatformStateEvents platformStateEvents, IBackgroundTaskSchedulerService backgroundTaskSchedulerService)
        {
            _loadingService = loadingService;
            _pellaRelUser = pellaRelUser;
            _platformStateEvents = platformStateEvents;
            _backgroundTaskSchedulerService = backgroundTaskSchedulerService;

            // A sign-in, and the agreement that ends onboarding, run the loading process of a launch
            // again from the splash screen: its result decides the patient's next screen.
            (platformStateEvents ?? ViewModelLocator.Resolve<IPlatformStateEvents>())?.PlatformEvents
                .Where(platformEvent => platformEvent is PlatformEvents.SignInFlow or PlatformEvents.OnGetMessageFromGateway)
                .Subscribe(_ => RestartLoadingProcess());
        }

        /// <summary>
        /// The injected user is used when present; otherwise the locator is asked again on every
        /// access.
        /// </summary>
        private IPellaRelUser PellaRelUser => _pellaRelUser ?? ViewModelLocator.Resolve<IPellaRelUser>();

        public Subject<UserAccountStateChangeEvent> UserAccountChangeEvent { get; } = new Subject<UserAccountStateChangeEvent>();

        public Subject<CartridgeEvent> DeviceTypeChangeEvent { get; } = new Subject<CartridgeEvent>();

        /// <summary>
        /// PerformQuickLoadingProcess publishes exactly one result here per run, success or
        /// failure.
        /// </summary>
        public Subject<LoadingEvaluationResult> LoadingProcessCompleted { get; } = new Subject<LoadingEvaluationResult>();

        public Subject<PlatformEvents> PlatformEventsHandler { get; set; } = new Subject<PlatformEvents>();

        /// <summary>
        /// The device of the signed-in patient: set by the screens, else the saved cartridge's.
        /// </summary>
        public Guid DeviceCommunicationId
        {
            // A set id wins, then the saved cartridge's id, and with neither the result is
            // Guid.Empty; setting Guid.Empty brings back the fallback.
            get => _deviceCommunicationId != Guid.Empty ? _deviceCommunicationId : PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge()?.DeviceCommunicationId ?? Guid.Empty;
            set => _deviceCommunicationId = value;
        }

        public bool IsMissedTransmission { get; set; }

        public bool IsMissedTransmissionDisplayed { get; set; }

        public MessageFilter MessageFilters { get; set; } = new MessageFilter();

        /// <summary>
        /// Stays at DateTime.MinValue until SetPromiscuousScanStartTime stores the current UTC
        /// time.
        /// </summary>
        public DateTime PromiscuousScanStartTime { get; private set; }

        public bool IsPushEnabled { get; set; }

        public bool IsLogoutEventRaised { get; set; }

        /// <summary>
        /// The identity of the saved cartridge when it is the given device's, else null.
        /// </summary>
        public ProviderIdentity GetProviderIdentity(Guid deviceCommunicationId)
        {
            var cartridge = PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge();
            // Returns null both when no cartridge is saved and when the saved one belongs to
            // another device.
            return cartridge != null && cartridge.DeviceCommunicationId == deviceCommunicationId ? cartridge.CareLinkIdentity : null;
        }

        public IDeviceMonitor GetDeviceMotitorByDeviceCommunicationId(Guid deviceCommunicationId)
        {
            // Returns the manager's monitor of any type, while StartDeviceMonitor acts only on a
            // LinqIIDeviceMonitor.
            return ViewModelLocator.Resolve<IDevicesManager>().GetDeviceMonitor(deviceCommunicationId);
        }

        /// <summary>
        /// Forgets the signed-in patient: the saved cartridge and the flags of the session.
        /// </summary>
        public void ClearDataForLogoutEvent()
        {
            // Saving null replaces the stored cartridge, which is the source DeviceCommunicationId
            // and GetProviderIdentity fall back on.
            CartridgeRepository.SaveCarelinkCartridgeToRepository(null);
            ViewModelLocator.Resolve<IDevicesManager>().Clear();
            // With the field cleared as well, DeviceCommunicationId can no longer return the old
            // patient's explicitly set device.
            _deviceCommunicationId = Guid.Empty;
            IsMissedTransmission = false;
            IsMissedTransmissionDisplayed = false;
            IsLogoutEventRaised = false;
        }

        public void SetPromiscuousScanStartTime()
        {
            PromiscuousScanStartTime = DateTime.UtcNow;
        }

        public PopUpNames HandleGenericError(BasicApiResult apiResult)
        {
            // A null result gives a null status and falls to the default: null and
            // ServiceException both map to SystemTemporarilyUnavailablePopUp; only
            // NetworkException and ServerError get popups of their own.
            switch (apiResult?.Status)
            {
                case ApiCallStatus.NetworkException:
                    return PopUpNames.NetworkConnectivityPopUp;
                case ApiCallStatus.ServerError:
                    return PopUpNames.CareLinkServerDownPopUp;
                default:
                    return PopUpNames.SystemTemporarilyUnavailablePopUp;
            }
        }

        /// <summary>
        /// Runs the loading evaluation, the full one at launch and the background one on resume,
        /// and publishes the result on LoadingProcessCompleted.
        /// </summary>
        public async Task PerformQuickLoadingProcess(bool isAppLaunched)
        {
            // This is set before any await, so IsAppInLaunchProcess is already true while the
            // evaluation runs.
            _loadingServiceState = LoadingServiceState.Running;
            // A launch gets the full evaluation and a resume gets the background one.
            ILoadingStrategy strategy = isAppLaunched ? new FullLoadingStrategy() : new BackgroundLoadingStrategy();
            LoadingEvaluationResult result;
            try
            {
                var loadingService = _loadingService ?? ViewModelLocator.Resolve<ILoadingService>();
                result = await loadingService.EvaluateAppStatus(strategy, isAppLaunched);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "The loading process failed");
                result = new LoadingEvaluationResult
                {
                    LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFarWithError,
                    IsLaunchNotResume = isAppLaunched,
                    ApiCallResult = new BasicApiResult { Status = ApiCallStatus.ServiceException, ErrorMessage = ex.Message },
                };
            }

            _loadingServiceState = LoadingServiceState.Completed;
            Logger.Information("Loading completed: {Status}, {NavigationAction}", result.LoadingEvaluationStatus, result.NavigationAction);
            // Subscribers see the result before the message fetch starts; that fetch is not
            // awaited, so its outcome never reaches this caller.
            LoadingProcessCompleted.OnNext(result);
            if (result.CareLinkCartridge != null)
            {
                // A signed-in patient's launch or return to the foreground brings the messages up to date.
                _ = GetMessages(TriggerEventSource.AppMovedToForeground);
            }
        }

        public Task<IList<PatientMessage>> GetMessages(TriggerEventSource triggerEventSource, CancellationToken token = default)
        {
            var cartridge = PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge();
            var crossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
            // The shared MessageFilters are refreshed on every call before being handed to the
            // aggregate service: a UI culture of fr-CA sends fr, and any platform other than
            // Android is reported as iOS.
            MessageFilters.SupportedLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            MessageFilters.CareLinkRegion = PellaRelUser.ClinicLocation.ToString();
            MessageFilters.CurrentOS = crossPlatformService.GetMobilePlatform() == MobilePlatform.Android ? OSType.Android : OSType.IOS;
            MessageFilters.OSVersion = crossPlatformService.GetOperatingSystemVersion();
            MessageFilters.DeviceModelName = crossPlatformService.GetModelName();
            var patientMessageAggregateService = ViewModelLocator.Resolve<IPatientMessageAggregateService>();
            patientMessageAggregateService.MessageFilters = MessageFilters;
            // Without a cartridge the identity is null, the has-cartridge flag is false and the
            // device type is its default; the online flag is true only for full internet access.
            return patientMessageAggregateService.GetPagedMessage(cartridge?.CareLinkIdentity, triggerEventSource, crossPlatformService.GetNetworkAccessInfo() == NetworkAccess.Internet,
                cartridge != null, cartridge?.DeviceType ?? default, PellaRelUser.UserAccountState, token);
        }

        private async void RestartLoadingProcess()
        {
            // The splash screen is restored first, so the patient waits there; the loading run
            // then goes to the thread pool as a launch and is not awaited.
            await ViewModelLocator.Resolve<INavigationService>().ReInitializeAsync<SplashScreenViewModel>();
            _ = Task.Run(() => PerformQuickLoadingProcess(true));
        }

        /// <summary>
        /// The patient's monitor acts on the device communication status of the loading process.
        /// </summary>
        public void StartDeviceMonitor(LoadingEvaluationResult result)
        {
            Logger.Information("Device monitoring requested for {DeviceCommunicationId}", result.CareLinkCartridge?.DeviceCommunicationId);
            // Only a LinqIIDeviceMonitor for the result's cartridge is acted on; a missing
            // cartridge or another monitor type does nothing.
            if (result.CareLinkCartridge != null && GetDeviceMotitorByDeviceCommunicationId(result.CareLinkCartridge.DeviceCommunicationId) is LinqIIDeviceMonitor monitor)
            {
                // The loading process's status is stored before the monitor evaluates, so the
                // action it picks reflects that status; the action itself is not awaited.
                monitor.UpdateDeviceCommunicationStatus(new DeviceCommunicationStatusCheckResult { DeviceCommunicationStatus = result.DeviceCommunicationStatus });
                _ = monitor.PerformAction(monitor.EvaluateStatusesAndDetermineActionToPerform());
            }
        }

        public bool IsAppInLaunchProcess()
        {
            // Only a run still in progress counts; NotStarted and Completed both give false.
            return _loadingServiceState == LoadingServiceState.Running;
        }

        public void AppLaunchProcessCompleted(bool isAppLaunched)
        {
            // Marks the run as finished, the same state PerformQuickLoadingProcess reaches on its
            // own.
            _loadingServiceState = LoadingServiceState.Completed;
        }

        public void ScheduleBackgroundExecutionWorkers()
        {
            var scheduler = _backgroundTaskSchedulerService ?? ViewModelLocator.Resolve<IBackgroundTaskSchedulerService>();
            // With no scheduler from either source, nothing is scheduled and only an information
            // line is logged.
            if (scheduler == null)
            {
                Logger.Information("No background task scheduler on this platform");
                return;
            }

            // All four tasks get the same UTC time, and their callbacks only log whether
            // scheduling happened.
            var now = DateTime.UtcNow;
            scheduler.ScheduleMessagesDownloadTask(now, false, done => Logger.Debug("Messages download scheduled: {Done}", done));
            scheduler.ScheduleLogUploadTask(now, false, done => Logger.Debug("Log upload scheduled: {Done}", done));
            scheduler.ScheduleFlexDownloadTask(now, false, done => Logger.Debug("Feature configuration download scheduled: {Done}", done));
            scheduler.ScheduleBackgroundFetchTask(now, false, done => Logger.Debug("Background fetch scheduled: {Done}", done));
        }

        public void CancelBackgroundExecutionWorkers()
        {
            (_backgroundTaskSchedulerService ?? ViewModelLocator.Resolve<IBackgroundTaskSchedulerService>())?.CancelAllScheduledTask();
        }

        /// <summary>
        /// The log uploader sends the app's log; without one there is nothing to send.
        /// </summary>
        public async Task<bool> TriggerLogUpload(CancellationToken cancellationToken)
        {
            var logUploader = ViewModelLocator.Resolve<ILogUploader>();
            // The && returns false before any upload call when no uploader is registered.
            return logUploader != null && await logUploader.UploadLogsAsync(cancellationToken);
        }

        public void TapStartTimer(TouchEventWorkflow touchEventWorkflow)
        {
            // Assigning through the indexer replaces an earlier start of the same workflow instead
            // of failing.
            _tapStartTimes[touchEventWorkflow] = DateTime.UtcNow;
        }

        public void TapStopTimerAndCalculate(TouchEventWorkflow touchEventWorkflow, bool transmissionSuccess = true)
        {
            // A stop with no matching start logs nothing; a start followed 1.25 seconds later by a
            // stop logs 1250 ms.
            if (_tapStartTimes.TryRemove(touchEventWorkflow, out var start))
            {
                Logger.Information("{Workflow} took {Milliseconds} ms, success {Success}", touchEventWorkflow, (DateTime.UtcNow - start).TotalMilliseconds, transmissionSuccess);
            }
        }

        public void Dispose()
        {
            LoadingProcessCompleted.Dispose();
            UserAccountChangeEvent.Dispose();
            DeviceTypeChangeEvent.Dispose();
        }
    }
}
