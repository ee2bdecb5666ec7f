/*
 * Drives the region-selection page shown during sign-in or sign-up. Tapping one of three region
 * frames records that region, shows only its selection image and enables the acknowledgement
 * checkbox, which toggles only once a region is chosen. InitializeAsync takes a boolean that sets
 * IsSignIn, and that flag picks the analytics action name entered when the page appears and the
 * page reached afterwards. Running NavigateToLogin shows a waiting popup, stores the region on the
 * user, restarts IPrisatix and runs a version evaluation. A passing result leads to sign-in
 * (carrying the region) or to name entry, and an error result raises an error popup.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Evaluators;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Prisatix.MAUI;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// SignInClinicLocationViewModel handles sign in clinic location selection and login logic
    /// </summary>
    public class SignInClinicLocationViewModel : ViewModelBase
    {
        #region Private Properties
        /// <summary>
        /// SetClinicLocation leaves at most one of these three image flags true.
        /// </summary>
        private bool isImageVisibleForNA;
        private bool isImageVisibleForEu;
        private bool isImageVisibleForNZ;
        /// <summary>
        /// Set true by each region selection and never set back to false here, so the checkbox
        /// stays enabled once any region has been picked.
        /// </summary>
        private bool isAcknowledgeCheckBoxEnabled;
        private bool isAcknowledgeCheckBoxChecked;
        private bool isCheckboxEnabled;
        private bool isSignIn;
        /// <summary>
        /// Holds (ClinicLocations)(-1) while no region is chosen; CheckAcknowledgment compares
        /// against -1 to detect that state.
        /// </summary>
        private ClinicLocations clinicLocation;
        /// <summary>
        /// Assigned in OnPageAppearing and ended in OnPageDisappearing, so disappearing relies on
        /// appearing having run first.
        /// </summary>
        private IAction action;

        #endregion

        #region Public Properties
        public System.Windows.Input.ICommand FrameNATappedCommand { get; private set; }
        public System.Windows.Input.ICommand FrameEUTappedCommand { get; private set; }
        public System.Windows.Input.ICommand FrameNZTappedCommand { get; private set; }
        public System.Windows.Input.ICommand AcknowledgeCheckBoxCheckedCommand { get; set; }
        /// <summary>
        /// Runs NavigateToLogIn, which awaits the version check before any navigation.
        /// </summary>
        public IAsyncRelayCommand NavigateToLogin { get; set; }

        public bool IsImageVisibleForNA
        {
            get
            {
                return isImageVisibleForNA;
            }

            set
            {
                SetProperty(ref isImageVisibleForNA, value, nameof(IsImageVisibleForNA));
            }
        }

        public bool IsImageVisibleForEu
        {
            get
            {
                return isImageVisibleForEu;
            }

            set
            {
                SetProperty(ref isImageVisibleForEu, value, nameof(IsImageVisibleForEu));
            }
        }

        public bool IsImageVisibleForNZ
        {
            get
            {
                return isImageVisibleForNZ;
            }

            set
            {
                SetProperty(ref isImageVisibleForNZ, value, nameof(IsImageVisibleForNZ));
            }
        }

        public bool IsAcknowledgeCheckBoxEnabled
        {
            get
            {
                return isAcknowledgeCheckBoxEnabled;
            }

            set
            {
                SetProperty(ref isAcknowledgeCheckBoxEnabled, value, nameof(IsAcknowledgeCheckBoxEnabled));
            }
        }

        public bool IsAcknowledgeCheckBoxChecked
        {
            get
            {
                return isAcknowledgeCheckBoxChecked;
            }

            set
            {
                SetProperty(ref isAcknowledgeCheckBoxChecked, value, nameof(IsAcknowledgeCheckBoxChecked));
            }
        }

        public bool IsCheckboxEnabled
        {
            get
            {
                return isCheckboxEnabled;
            }

            set
            {
                SetProperty(ref isCheckboxEnabled, value, nameof(IsCheckboxEnabled));
            }
        }

        public bool IsSignIn
        {
            get
            {
                return isSignIn;
            }

            set
            {
                SetProperty(ref isSignIn, value, nameof(IsSignIn));
                // IsSignUp is computed from IsSignIn and has no setter, so its change notification
                // is raised here to keep bindings on both properties in step.
                RaisePropertyChanged(nameof(IsSignUp));
            }
        }

        public bool IsSignUp
        {
            get
            {
                return !IsSignIn;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public SignInClinicLocationViewModel()
        {
            FrameNATappedCommand = new Microsoft.Maui.Controls.Command(FrameNATapped);
            FrameEUTappedCommand = new Microsoft.Maui.Controls.Command(FrameEUTapped);
            // Same effect as the named NA and EU handlers, written inline for New Zealand.
            FrameNZTappedCommand = new Microsoft.Maui.Controls.Command(() => SetClinicLocation(ClinicLocations.NewZealandMasked));
            AcknowledgeCheckBoxCheckedCommand = new Microsoft.Maui.Controls.Command(CheckAcknowledgment);
            NavigateToLogin = new AsyncRelayCommand(NavigateToLogIn);
            // Starts with no region selected, so all three images are hidden and the stored
            // location is -1.
            SetClinicLocation((ClinicLocations)(-1));
        }

        public override Task InitializeAsync(object navigationData)
        {
            // navigationData must be a boxed bool; unboxing any other type throws
            // InvalidCastException, and unboxing null throws NullReferenceException.
            IsSignIn = (bool)navigationData;
            return base.InitializeAsync(navigationData);
        }

        //Method to go back from clinic location page to sign in or sign up page.
        public override void GoBack()
        {
            // Clears the four serial-number parts held statically on DeviceSerialNumberViewModel
            // before leaving the page.
            DeviceSerialNumberViewModel.Dsn1 = string.Empty;
            DeviceSerialNumberViewModel.Dsn2 = string.Empty;
            DeviceSerialNumberViewModel.Dsn3 = string.Empty;
            DeviceSerialNumberViewModel.Dsn4 = string.Empty;
            // In sign-in mode the page returns explicitly to SignUpSignInViewModel; in sign-up
            // mode the base back behaviour is used.
            if (IsSignIn)
            {
                _ = v_NavigationService.NavigateToAsync<SignUpSignInViewModel>(null, false, true);
            }
            else
            {
                base.GoBack();
            }
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Method to fetch OnPageAppearing event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs</param>
        public override void OnPageAppearing(object sender, System.EventArgs e)
        {
            // Builds a name such as the LoggingIn constant followed by " Page", so sign-in and
            // sign-up visits are tracked as different actions.
            var loginAction = (IsSignIn ? Constants.PrisatixUserActionNames.LoggingIn : Constants.PrisatixUserActionNames.SigningUp) + " Page"; // NOSONAR
            action = ApplicationContainer.Resolve<IPrisatix>().EnterAction(loginAction);
            base.OnPageAppearing(sender, e);
        }

        /// <summary>
        /// Method to fetch OnPageDisappearing event
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs</param>
        public override void OnPageDisappearing(object sender, System.EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            // The base handler runs before the tracked action is ended.
            action.LeaveAction();
        }

        public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            if (platformEvent == PlatformEvents.AppForeGround)
            {
                // When the app returns to the foreground, the platform status check is re-run and
                // its status list is handed to SetInitialPage; the returned task is not awaited.
                GetPlatformStatusCheckAsync((_) => SetInitialPage(_)).ConfigureAwait(false);
            }

            base.HandleAppPlatformEvent(platformEvent);
        }

        #endregion

        #region Private Methods

        private void SetInitialPage(List<PlatformCheckStatus> _platformCheckStatuses)
        {
            // Only the first status is inspected, and any non-success value restarts navigation at
            // SignUpSignInViewModel; an empty list throws ArgumentOutOfRangeException.
            if (_platformCheckStatuses[0] != PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS)
            {
                _ = v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
            }
        }


        private void HideEvaluatingPopup()
        {
            // Called through InvokeOnMainThread once the version check has finished.
            v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// Method to navigate to login page
        /// </summary>
        internal async Task NavigateToLogIn()
        {
            // The waiting popup opens before any work and is closed in GetLoadingEvaluationResult
            // after the version check, whatever its outcome.
            v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp, this, null, null);
            // The region is stored on the account setup request and also passed to
            // UpdateClinicLocation.
            v_PellaRelUser.AccountSetupRequest.ClinicLocation = clinicLocation;
            v_PellaRelUser?.UpdateClinicLocation(clinicLocation);
            // The current IPrisatix instance is shut down before AnalyticsUtility.StartPrisatix
            // runs.
            ApplicationContainer.Resolve<IPrisatix>().Shutdown();
            AnalyticsUtility.StartPrisatix();
            await GetLoadingEvaluationResult();
        }

        /// <summary>
        /// Gets the current loading evaluation result. LoadingEvaluationResult is central completing all evaluations and consumes LoadingEvaluationResult and a end point
        /// </summary>
        async Task GetLoadingEvaluationResult()
        {
            // Only the version evaluator runs here, starting from a fresh-launch result with no
            // navigation action and a PassedSoFar status.
            var versionEvaluator = new VersionEvaluator();

            var givenEvaluationResult = new LoadingEvaluationResult()
            {
                NavigationAction = NavigationAction.None,
                IsLaunchNotResume = true,
                LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFar
            };

            var resultOfVersionCheck = await versionEvaluator.EvaluateStatus(givenEvaluationResult, givenEvaluationResult.IsLaunchNotResume);

            // The waiting popup is closed before the result is acted on, so any error popup or
            // navigation appears after it is gone.
            v_CrossPlatformService.InvokeOnMainThread(HideEvaluatingPopup);

            // Statuses not matched below produce neither a popup nor navigation, leaving the user
            // on this page.
            switch (resultOfVersionCheck.LoadingEvaluationStatus)
            {
                //Only these two cases causes breaking off the setup in which case we need to end up in an error page
                case LoadingEvaluationStatus.AppVersionTooLow:
                    LaunchPopupByLoadingAction(PopUpNames.AppUpdateRequiredPopUp, this);
                    break;

                case LoadingEvaluationStatus.PlatformOSVersionTooHigh:
                    LaunchPopupByLoadingAction(PopUpNames.OSNotSupportedPopUp, this);
                    break;

                case LoadingEvaluationStatus.PassedSoFarWithError:
                    switch (resultOfVersionCheck.ApiCallResult.Status)
                    {
                        case ApiCallStatus.ServerError:
                            // The server-down popup receives the result's AvailableIn value in
                            // place of this view model.
                            LaunchPopupByLoadingAction(PopUpNames.CareLinkServerDownPopUp, resultOfVersionCheck.ApiCallResult.AvailableIn);
                            break;
                        case ApiCallStatus.NetworkException:
                            LaunchPopupByLoadingAction(PopUpNames.NetworkConnectivityPopUp, this);
                            break;
                        default:
                            // For any other API status, the HTTP status code as an int and the
                            // error message are combined into a masked code, which is shown in the
                            // system-unavailable popup.
                            var ErrorCode = ErrorCodeContainer.GetMaskedErrorCode((int)resultOfVersionCheck.ApiCallResult.HttpStatusCode, resultOfVersionCheck.ApiCallResult.ErrorMessage);
                            LaunchPopupByLoadingAction(PopUpNames.SystemTemporarilyUnavailablePopUp, this, new ErrorCodeContainer(ErrorCodes.HttpErrorAvailable, ErrorCode));
                            break;
                    }
                    break;

                case LoadingEvaluationStatus.PassedSoFar:
                    // Reads the backing field, which holds the same value as IsSignIn.
                    if (isSignIn)
                    {
                        // Navigation is marshalled to the main thread; SignInAsync is async void,
                        // so the caller starts it and does not await it.
                        v_CrossPlatformService.InvokeOnMainThread(SignInAsync);
                    }
                    else
                    {
                        v_CrossPlatformService.InvokeOnMainThread(SignUpAsync);
                    }
                    break;
            }
        }

        private void LaunchPopupByLoadingAction(PopUpNames popupName, object obj, ErrorCodeContainer errorCode = null)
        {
            // Every error popup is generated on the main thread, with obj passed as the popup's
            // second argument.
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.GeneratePopUp(popupName, obj, null, errorCode));
        }

        /// <summary>
        /// Method to sign in
        /// </summary>
        private async void SignInAsync()
        {
            // The selected region is boxed and passed as navigation data to SignInViewModel, while
            // sign-up passes none.
            await v_NavigationService.NavigateToAsync<SignInViewModel>((object)this.clinicLocation, false, true);
        }

        /// <summary>
        /// Method to sign up
        /// </summary>
        private async void SignUpAsync()
        {
            await v_NavigationService.NavigateToAsync<EnterNameViewModel>(null, false, true);
        }

        #endregion
        #region Commands
        /// <summary>
        /// NA button tapped command
        /// </summary>
        private void FrameNATapped()
        {
            SetClinicLocation(ClinicLocations.NorthAmericaMasked);
        }

        /// <summary>
        /// EU button tapped command
        /// </summary>
        private void FrameEUTapped()
        {
            SetClinicLocation(ClinicLocations.EuropeMasked);
        }

        /// <summary>
        /// Method to set clinic location
        /// </summary>
        /// <param name="clinicLocation">Clinic location</param>
        private void SetClinicLocation(ClinicLocations clinicLocation)
        {
            // Only the three named regions select anything; any other value, including -1, hides
            // all images and resets the stored location to -1.
            if (clinicLocation == ClinicLocations.NorthAmericaMasked)
            {
                IsImageVisibleForNA = true;
                IsImageVisibleForEu = IsImageVisibleForNZ = false;
                IsAcknowledgeCheckBoxEnabled = true;
                this.clinicLocation = ClinicLocations.NorthAmericaMasked;
            }
            else if (clinicLocation == ClinicLocations.EuropeMasked)
            {
                IsImageVisibleForNA = false;
                IsImageVisibleForEu = true;
                IsImageVisibleForNZ = false;
                IsAcknowledgeCheckBoxEnabled = true;
                this.clinicLocation = ClinicLocations.EuropeMasked;
            }
            else if (clinicLocation == ClinicLocations.NewZealandMasked)
            {
                IsImageVisibleForNA = IsImageVisibleForEu = false;
                IsImageVisibleForNZ = true;
                IsAcknowledgeCheckBoxEnabled = true;
                this.clinicLocation = ClinicLocations.NewZealandMasked;
            }
            else
            {
                // This branch leaves IsAcknowledgeCheckBoxEnabled and the checked state unchanged.
                IsImageVisibleForNA = false;
                IsImageVisibleForEu = false;
                IsImageVisibleForNZ = false;
                this.clinicLocation = (ClinicLocations)(-1);
            }
        }

        private void CheckAcknowledgment()
        {
            // Taps are ignored while no region is chosen. For example, in the constructor state
            // (-1) a tap does nothing; after choosing North America the first tap checks the box
            // and the second unchecks it.
            if ((int)clinicLocation != (-1))
            {
                // Toggles from the backing field and writes through the property, so the change
                // notification is raised.
                IsAcknowledgeCheckBoxChecked = !isAcknowledgeCheckBoxChecked;
            }
        }
        #endregion
    }
}
