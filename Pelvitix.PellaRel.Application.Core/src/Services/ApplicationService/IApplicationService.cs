using System;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.Services.ApplicationService
{
    /// <summary>
    /// IApplicationService
    /// </summary>
    /// <seealso cref="System.IDisposable" />
    public interface IApplicationService : IDisposable
    {
        /// <summary>
        /// Gets the user account change event.
        /// </summary>
        /// <value>
        /// The user account change event.
        /// </value>
        Subject<UserAccountStateChangeEvent> UserAccountChangeEvent { get; }

        /// <summary>
        /// Gets the device type change event.
        /// </summary>
        /// <value>
        /// The device type change event.
        /// </value>
        Subject<CartridgeEvent> DeviceTypeChangeEvent { get; }

        /// <summary>
        /// Gets the loading process complete event.
        /// </summary>
        /// <value>
        /// The loading process complete event.
        /// </value>
        Subject<LoadingEvaluationResult> LoadingProcessCompleted { get; }

        /// <summary>
        /// platfrom events handler
        /// </summary>
        Subject<PlatformEvents> PlatformEventsHandler { get; set; }

        /// <summary>
        /// Gets the provider identity.
        /// </summary>
        /// <param name="deviceCommunicationId">The device communication identifier.</param>
        /// <returns> providerIdentity </returns>
        ProviderIdentity GetProviderIdentity(Guid deviceCommunicationId);

        /// <summary>
        ///   <para>
        /// Gets or sets the display message device communication identifier.
        /// </para>
        ///   <para>
        /// By:app only in the runtime memory
        /// </para>
        /// </summary>
        /// <value>
        /// The device communication id.
        /// </value>
        Guid DeviceCommunicationId { get; set; }

        /// <summary>
        /// devices the motitor by device communication identifier.
        /// </summary>
        /// <param name="deviceCommunicationId">The device communication identifier.</param>
        /// <returns> deviceMonitor </returns>
        IDeviceMonitor GetDeviceMotitorByDeviceCommunicationId(Guid deviceCommunicationId);

        /// <summary>
        /// Gets or sets a value indicating whether the missed transmission is enabled/disabled.
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is missed transmission]; otherwise, <c>false</c>.
        /// </value>
        bool IsMissedTransmission { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [is missed transmission displayed].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is missed transmission displayed]; otherwise, <c>false</c>.
        /// </value>
        bool IsMissedTransmissionDisplayed { get; set; }

        /// <summary>
        /// Gets or sets the message filters.
        /// </summary>
        MessageFilter MessageFilters { get; set; }

        /// <summary>
        /// Brings the patient's messages of all sources up to date from the cloud, with the message
        /// filters of this phone, and gives the page of them that the filters' pagination asks for.
        /// </summary>
        Task<System.Collections.Generic.IList<PatientMessage>> GetMessages(TriggerEventSource triggerEventSource, CancellationToken token = default);

        /// <summary>
        /// Clears the data for logout event.
        /// </summary>
        void ClearDataForLogoutEvent();

        /// <summary>
        /// Sets the promiscuous scan start time.
        /// </summary>
        void SetPromiscuousScanStartTime();

        /// <summary>
        /// Gets the promiscuous scan start time.
        /// </summary>
        /// <value>
        /// The promiscuous scan start time.
        /// </value>
        DateTime PromiscuousScanStartTime { get; }

        /// <summary>
        ///   <para>
        /// Handles the error popup which is common for litmustest api's
        /// </para>
        ///   <para>
        /// If any specific popup is required for a particular api then it needs to be handled separately.
        /// </para>
        /// </summary>
        /// <param name="apiResult"> The API result. </param>
        /// <returns>the popup to display</returns>
        PopUpNames HandleGenericError(BasicApiResult apiResult);

        /// <summary>
        /// Gets or sets the is push setting enabled.
        /// </summary>
        /// <value>
        /// The is push setting enabled.
        /// </value>
        bool IsPushEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether is logout event raised.
        /// </summary>
        /// <value>
        /// The is app in logout.
        /// </value>
        bool IsLogoutEventRaised { get; set; }

        /// <summary>
        /// Doings the actual quick loading process.
        /// </summary>
        /// <param name="isAppLaunched">Indicates if the app was just launched</param>
        /// <returns>the task</returns>
        Task PerformQuickLoadingProcess(bool isAppLaunched);

        /// <summary>
        /// Starts the device monitor.
        /// </summary>
        /// <param name="result">The result.</param>
        void StartDeviceMonitor(LoadingEvaluationResult result);

        /// <summary>
        /// Whether the app is in launch process.
        /// </summary>
        /// <returns> bool value </returns>
        bool IsAppInLaunchProcess();

        /// <summary>
        /// App went through all the steps required for launching the app
        /// </summary>
        /// <param name="IsAppLaunched">to determine if app is launched</param>
        void AppLaunchProcessCompleted(bool IsAppLaunched);

        /// <summary>
        /// Schedules the background execution workers.
        /// </summary>
        void ScheduleBackgroundExecutionWorkers();

        /// <summary>
        /// Cancels the background execution workers.
        /// </summary>
        void CancelBackgroundExecutionWorkers();

        /// <summary>
        /// Trigger Logs Upload
        /// </summary>
        /// <param name="cancellationToken">cancellation token</param>
        /// <returns>Log Upload boolean status</returns>
        Task<bool> TriggerLogUpload(CancellationToken cancellationToken);

        /// <summary>
        /// Used to Start the DevTouchEventService Timer.
        /// only used for NAdot Touch Calculation
        /// </summary>
        /// <param name="touchEventWorkflow">Logging workflow</param>
        void TapStartTimer(TouchEventWorkflow touchEventWorkflow);

        /// <summary>
        /// Used to Stop the DevTouchEventService Timer and Calculate the time taken to communicate to Device.
        /// only used for NAdot Touch Calculation
        /// </summary>
        /// <param name="touchEventWorkflow">Logging workflow</param>
        /// <param name="transmissionSuccess">Default value is true</param>
        void TapStopTimerAndCalculate(TouchEventWorkflow touchEventWorkflow, bool transmissionSuccess = true);
    }
}
