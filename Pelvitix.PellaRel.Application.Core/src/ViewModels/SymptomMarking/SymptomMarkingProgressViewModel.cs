/*
 * Drives the waiting screen shown while a symptom mark is recorded on a device: a progress bar
 * that creeps forward on a timer, and a localized status text chosen from the device monitor's
 * symptom-mark status. The constructor resolves the shared SymptomMarkingBaseViewModel and the
 * device monitor for the current device communication id. It subscribes to the monitor's status
 * stream and to the base view model's re-initiation stream, then replays the latest status and
 * starts the timer loop. Status handling changes the text on the main thread, logs analytics on
 * Finished and navigates away on Failed.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Enums;
using Pelvitix.PellaRel.Domain.DeviceMonitoring.Galaxy.Interfaces;
using Pelvitix.PellaRel.Domain.PatientDeviceInteraction.SymptomMarkingContext.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using System.Reactive.Linq;
using System.Reactive;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    /// <summary>
    /// SymptomMarkingProgressViewModel
    /// </summary>
    /// <seealso cref="ViewModelBase" />
    public class SymptomMarkingProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// Used as the delay between steps, not as a total: from 0.02, about 49 steps of 10 seconds
        /// are needed to reach c_MaxValue, roughly eight minutes.
        /// </summary>
        private const int c_TotalWaitTimeInSeconds = 10;
        /// <summary>
        /// Added after each delay and also used as the starting value, so the bar never shows
        /// empty.
        /// </summary>
        private const double c_Increment = 0.02;
        private const double c_MaxValue = 1.0;
        private const string c_GalaxyOrEclipseStartSymptomProcessKey = "signup_waiting_screen_desc_block_3";
        private const string c_SymptomMarkingDefaultText = "signup_waiting_screen_desc_block_4";
        private double _progressValue;
        private string _progressBarText;
        private readonly SymptomMarkingBaseViewModel _symptomMarkingVm;

        /// <summary>
        /// Builds a logger tagged with this SourceContext each time it is read.
        /// </summary>
        private static Serilog.ILogger Log => Serilog.Log.ForContext("SourceContext", "SymptomMarkProgressViewModel");

        // Create an instance property to expose the command
        public ICommand OpenEmergencyStatementCommand => new Command(() =>
        v_PopUpService.GeneratePopUp(PopUpNames.EmergencyStatement, null, null, null)
            );
        public double ProgressValue
        {
            get { return _progressValue; }
            set { SetProperty(ref _progressValue, value); }
        }

        /// <summary>
        /// Written only on the main thread, through UpdateProgressBarText.
        /// </summary>
        public string ProgressBarText
        {
            get { return _progressBarText; }
            set { SetProperty(ref _progressBarText, value); }
        }
        /// <summary>
        /// The first token ends the device status subscription and is disposed on Finished, on
        /// Failed or on a false re-initiation; the second is disposed only on a false
        /// re-initiation.
        /// </summary>
        private readonly IDisposable _subscriptionToken, _subscriptionTokenToReInitiateSymptomMarking;
        /// <summary>
        /// Initializes a new instance of the <see cref="SymptomMarkingProgressViewModel"/> class.
        /// </summary>
        public SymptomMarkingProgressViewModel()
        {
            _symptomMarkingVm = ViewModelLocator.Resolve<SymptomMarkingBaseViewModel>();
            var linqIIDeviceMonitor = ViewModelLocator.Resolve<ISymptomMarkingCommon>().GetDeviceMotitorByDeviceCommunicationId(v_ApplicationService.DeviceCommunicationId);
            _subscriptionToken = linqIIDeviceMonitor.SymptomMarkStatusUpdate.AsObservable().Subscribe(HandleSymptomMarkStatusUpdateAsync);
            _subscriptionTokenToReInitiateSymptomMarking = _symptomMarkingVm.IsSymptomMarkingReInitiated.AsObservable().Subscribe(ResetProgressBar);
            ProgressValue = c_Increment;
            // Replays the latest known status so the text is set before any new update arrives; if
            // that status is Finished or Failed, the subscription just made is disposed at once.
            HandleSymptomMarkStatusUpdateAsync(linqIIDeviceMonitor.LatestSymptomMarkStatus);
            // The returned task is not awaited, so the constructor returns while the loop keeps
            // running.
            ProgressBarIncrement().ConfigureAwait(false);
        }

        private async Task ProgressBarIncrement()
        {
            // A reset to c_Increment before 1.0 is reached keeps this loop going from the lower
            // value.
            while (ProgressValue < c_MaxValue)
            {
                await Task.Delay(TimeSpan.FromSeconds(c_TotalWaitTimeInSeconds));
                ProgressValue = _progressValue + c_Increment;
            }
        }

        private void UpdateProgressBarText(string text)
        {
            ProgressBarText = text;
        }

        internal void HandleSymptomMarkStatusUpdateAsync(SymptomMarkStatus verificationStatus)
        {
            switch (verificationStatus)
            {
                case SymptomMarkStatus.New:
                case SymptomMarkStatus.Started:
                    v_CrossPlatformService.InvokeOnMainThread(() =>
                    UpdateProgressBarText(TranslateExtensionForViewModel.Localize(c_GalaxyOrEclipseStartSymptomProcessKey)));
                    break;
                case SymptomMarkStatus.Progressed:
                    v_CrossPlatformService.InvokeOnMainThread(() =>
                    UpdateProgressBarText(TranslateExtensionForViewModel.Localize(c_SymptomMarkingDefaultText)));
                    break;
                // Records success to analytics and stops listening; this case neither navigates
                // nor changes the text.
                case SymptomMarkStatus.Finished:
                    _symptomMarkingVm.LogSymptomMarkingEventsWithTimeElapsedToAnalytics(Constants.AnalyticsConstants.ANALYTICS_REFRESH_ACTION_RESULT_EVENT, true, Constants.AnalyticsConstants.MARKSUCCESSFUL);
                    _subscriptionToken?.Dispose();
                    break;
                // Shows the same text as Progressed and logs; the subscription stays open, so
                // later statuses are still handled.
                case SymptomMarkStatus.TimeOut:
                    HandleNoResponseForSaveSymptom();
                    Log.Information("SymptomMarkingProgressViewModel:: No Response for SymptomMarking.");
                    break;
                // Stops listening, then moves to the confirmation screen on the main thread
                // without awaiting the navigation.
                case SymptomMarkStatus.Failed:
                    //Reset the _subscriptionToken
                    _subscriptionToken?.Dispose();
                    v_CrossPlatformService.InvokeOnMainThread(() => {
                        v_NavigationService.NavigateToAsync<SymptomRecordingConfirmationViewModel>();
                    });
                    break;
                default:
                    break;
            }
        }

        /// <inheritdoc/>
        public override void HandlePlatformEvent(PlatformEvents events)
        {
            switch (events)
            {
                case PlatformEvents.AppBackGround:
                    // Going to the background pauses marking before the base view model is told,
                    // with false as the argument; coming back calls the same method with its
                    // default argument.
                    _symptomMarkingVm.PauseSymptomMarking();
                    _symptomMarkingVm.OnApplicationWentBackground(false);
                    break;
                case PlatformEvents.AppForeGround:
                    _symptomMarkingVm.OnApplicationWentBackground();
                    break;
                // Matched here with no action so that screen lock is not passed on to the base
                // handling.
                case PlatformEvents.OnScreenLocked:
                    break;
                default:
                    base.HandlePlatformEvent(events);
                    break;
            }
        }
        /// <summary>
        /// A true value restarts the bar at c_Increment and starts an increment loop; false ends
        /// both subscriptions, so no further statuses or re-initiations are handled.
        /// </summary>
        private void ResetProgressBar(bool isSymptomMarkinInitiated)
        {
            if (isSymptomMarkinInitiated)
            {
                ProgressValue = c_Increment;
                ProgressBarIncrement().ConfigureAwait(false);
            }
            else
            {
                _subscriptionTokenToReInitiateSymptomMarking?.Dispose();
                _subscriptionToken?.Dispose();
            }
        }

        /// <inheritdoc/>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            //This will make screen to stay On, until symptom marking is completed
            ToggleScreenLockSettings(true);
        }

        /// <inheritdoc/>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            //This will make screen to go back to default setting, once symptom marking is completed
            ToggleScreenLockSettings();
        }

       /// <summary>
       /// Runs for TimeOut and shows the default marking text on the main thread.
       /// </summary>
       private void HandleNoResponseForSaveSymptom() => v_CrossPlatformService.InvokeOnMainThread(() =>
        {
            UpdateProgressBarText(TranslateExtensionForViewModel.Localize(c_SymptomMarkingDefaultText));
        });
    }
}
