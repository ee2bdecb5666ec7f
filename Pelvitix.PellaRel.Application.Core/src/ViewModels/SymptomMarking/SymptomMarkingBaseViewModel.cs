/*
 * Runs one symptom recording on the patient's monitor from start to end. StartSymptomMarking must
 * come first: it stores the answers, starts the mark and subscribes to the monitor's status
 * stream, and every later step uses the monitor and answers it set. Only the Finished, TimeOut and
 * Failed statuses are acted on. While the app is asleep or paused, such a status is held in
 * _pendingStatus and replayed once HandleOnResume or OnApplicationWentBackground clears that
 * state. IsSymptomMarkingReInitiated tells listeners about a retry after a time-out and about a
 * cancel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Enums;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.LinqIIDevice;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Model;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Services;
using Pelvitix.PellaRel.Infrastructure.Common;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// The recording of a symptom on the monitor, shared by the symptom-marking screens: it starts
    /// the mark with the answers given, and acts on how the monitor's recording ends (confirmed,
    /// timed out with a retry, failed), once the app is in the foreground.
    /// </summary>
    public class SymptomMarkingBaseViewModel : ViewModelBase
    {
        private LinqIIDeviceMonitor _monitor;
        private IDisposable _statusSubscription;
        private SymptomMarkingViewModel _answers;
        /// <summary>
        /// Reset on each retry. It sets the elapsed seconds sent to analytics and the MarkedAt of
        /// the saved answers.
        /// </summary>
        private DateTime _startTime;
        private bool _isAppSleeping;
        private bool _isPaused;
        /// <summary>
        /// Only the latest ending is held; another one arriving while it is held replaces it.
        /// </summary>
        private SymptomMarkStatus? _pendingStatus;

        private static ILogger Logger => Log.Logger.ForContext("SourceContext", "SymptomLogger");

        /// <summary>
        /// Casts the identity of the patient's device to CareLinkIdentity; any other type throws
        /// InvalidCastException.
        /// </summary>
        private CareLinkIdentity Identity => (CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId);

        /// <summary>
        /// True when the recording starts again after a time-out, false when it ends.
        /// </summary>
        public Subject<bool> IsSymptomMarkingReInitiated { get; } = new Subject<bool>();

        /// <summary>
        /// Marks the symptom on the monitor with the answers of the screens, and shows the progress.
        /// </summary>
        public async Task StartSymptomMarking(SymptomMarkingViewModel answers)
        {
            _answers = answers;
            _startTime = DateTime.UtcNow;
            // Clears an ending held from an earlier recording so that it cannot be replayed into
            // this one.
            _pendingStatus = null;
            _monitor = ViewModelLocator.Resolve<ISymptomMarkingCommon>().GetDeviceMotitorByDeviceCommunicationId(v_ApplicationService.DeviceCommunicationId);
            _monitor.StartSymptomMark();
            await v_NavigationService.NavigateToAsync<SymptomMarkingProgressViewModel>();
            // Any earlier subscription is ended before the new one is taken, so one status is not
            // handled twice.
            _statusSubscription?.Dispose();
            _statusSubscription = _monitor.SymptomMarkStatusUpdate.Subscribe(OnSymptomMarkStatusUpdate);
            // Handles the status the monitor already holds, so an ending reached before the
            // subscription, for example during the navigation above, is not missed. A status still
            // in progress is ignored.
            OnSymptomMarkStatusUpdate(_monitor.LatestSymptomMarkStatus);
        }

        public void CancelSymptomMarking()
        {
            // Listening stops before the monitor is told to cancel, so statuses that follow the
            // cancel are not acted on.
            _statusSubscription?.Dispose();
            _monitor?.CancelSymptomMark();
            IsSymptomMarkingReInitiated.OnNext(false);
        }

        public void HandleLoaderVisibility(bool isVisible)
        {
            if (isVisible)
            {
                v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);
            }
            else
            {
                v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
            }
        }

        public void HandleNoInternetConnectionPopUp()
        {
            if (!HasInternetConnection())
            {
                v_PopUpService.GeneratePopUp(PopUpNames.SymptomMarkingNoConnectivity);
            }
        }

        public void SetAppSleepState(bool isSleeping)
        {
            _isAppSleeping = isSleeping;
        }

        public void HandleOnResume()
        {
            _isAppSleeping = false;
            HandlePendingStatus();
        }

        /// <summary>
        /// The app went to the background: how the recording ends is shown when it comes back.
        /// </summary>
        public void PauseSymptomMarking()
        {
            _isPaused = true;
        }

        public void OnApplicationWentBackground(bool isAppInForeground = true)
        {
            // With the default true, the pause is cleared and a held ending is shown; false pauses
            // the handling of the outcome.
            _isPaused = !isAppInForeground;
            HandlePendingStatus();
        }

        public void LogSymptomMarkingEventsWithTimeElapsedToAnalytics(string eventName, bool withTimeElapsed, string result = null)
        {
            var properties = new Dictionary<string, string> { ["Result"] = result };
            if (withTimeElapsed)
            {
                // Whole seconds since the start or the last retry, truncated: 42.9 seconds gives
                // "42".
                properties["TimeElapsedInSeconds"] = ((int)(DateTime.UtcNow - _startTime).TotalSeconds).ToString();
            }

            PellaRelAnalytics.TrackEvent(eventName, properties);
        }

        private void HandlePendingStatus()
        {
            if (_pendingStatus is { } status && !_isAppSleeping && !_isPaused)
            {
                _pendingStatus = null;
                OnSymptomMarkStatusUpdate(status);
            }
        }

        private void OnSymptomMarkStatusUpdate(SymptomMarkStatus status)
        {
            if (status != SymptomMarkStatus.Finished && status != SymptomMarkStatus.TimeOut && status != SymptomMarkStatus.Failed)
            {
                return;
            }

            // An ending reached while the app is asleep or paused waits here. Statuses in progress
            // were already dropped above, so only an ending is ever held.
            if (_isAppSleeping || _isPaused)
            {
                _pendingStatus = status;
                return;
            }

            Logger.Information("The symptom recording ended: {Status}", status);
            switch (status)
            {
                case SymptomMarkStatus.Finished:
                    // Stops listening so nothing after the end is handled, then saves the
                    // recording before the confirmation screen opens.
                    _statusSubscription?.Dispose();
                    v_ApplicationService.TapStopTimerAndCalculate(TouchEventWorkflow.SymptomMarkingStart);
                    SaveRecording();
                    v_PellaRelUser.StartDeviceCommunicationStatusCheckTimer(Identity);
                    v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<SymptomRecordingConfirmationViewModel>());
                    break;
                case SymptomMarkStatus.TimeOut:
                    // The subscription stays open, so the outcome of a retry started from the
                    // pop-up's answer arrives through it.
                    v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(PopUpNames.RecordingTimedOut, null, OnRecordingTimedOutAnswered));
                    break;
                case SymptomMarkStatus.Failed:
                    _statusSubscription?.Dispose();
                    // Unlike Finished, the timer is stopped with false. The failure is then sent
                    // to analytics with the elapsed seconds and the status name as Result.
                    v_ApplicationService.TapStopTimerAndCalculate(TouchEventWorkflow.SymptomMarkingStart, false);
                    LogSymptomMarkingEventsWithTimeElapsedToAnalytics(Constants.AnalyticsConstants.ANALYTICS_REFRESH_ACTION_RESULT_EVENT, true, status.ToString());
                    v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(PopUpNames.RecordingFailed));
                    break;
            }
        }

        private void OnRecordingTimedOutAnswered(PopupButtonId buttonId)
        {
            if (buttonId == PopupButtonId.Ok)
            {
                // A retry restarts the clock and the mark on the same monitor; the status
                // subscription taken in StartSymptomMarking is still live.
                _startTime = DateTime.UtcNow;
                IsSymptomMarkingReInitiated.OnNext(true);
                _monitor.StartSymptomMark();
                return;
            }

            // Any other answer cancels the recording, which also signals false, and returns to the
            // main tabs.
            CancelSymptomMarking();
            v_PellaRelUser.StartDeviceCommunicationStatusCheckTimer(Identity);
            _ = v_NavigationService.RemoveUpToAsync<MainTabbedPageViewModel>();
        }

        /// <summary>
        /// Keeps the recorded symptom with its answers, and sends the answers to CareLink.
        /// </summary>
        private void SaveRecording()
        {
            var activity = _answers.SelectedActivity;
            // The stored record takes the local time of saving, while the answers sent below carry
            // _startTime in UTC from the start or the last retry. A null SelectedActivity leaves
            // ActivityLevel and WhatYouWereDoing null.
            ViewModelLocator.Resolve<ISymptomMarkingDataService>().InsertEntry(new SymptomMarkRecord
            {
                Timestamp = DateTime.Now,
                Symptoms = _answers.SelectedSymptoms,
                ActivityLevel = activity?.AnswerText,
                WhatYouWereDoing = activity?.AnswerDescriptionText,
            });
            var common = ViewModelLocator.Resolve<ISymptomMarkingCommon>();
            // Keeps the AnswerId of every selected answer from both question types, type 1 first.
            // The query runs only when it is serialized below.
            var answers = _answers.SymptomMarkingQuestionType1Answers.Concat(_answers.SymptomMarkingQuestionType2Answers).Where(answer => answer.Item2.IsSelected).Select(answer => answer.Item1.AnswerId);
            // Saved under the device communication id as one JSON object with SerialNumber,
            // MarkedAt and an AnswerIds array.
            common.SaveQuestionnaireAnswers(DeviceCommunicationId, JsonConvert.SerializeObject(new { SerialNumber = _monitor.SerialNumber, MarkedAt = _startTime, AnswerIds = answers }));
            common.PushFailedQuestionnaireToCareLink(Identity);
        }
    }
}
