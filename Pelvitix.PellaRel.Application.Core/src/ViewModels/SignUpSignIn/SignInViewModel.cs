/*
 * View model for a sign-in page, which binds the email and password fields, their border focus
 * states and an invalid-email tool tip, and enables submit only when both fields have text and no
 * tool tip shows. Submitting runs ValidateLoginRequest, which shows a waiting pop-up, checks
 * reachability, sends a SignInRequest through v_PellaRelUser and passes the result to
 * HandleSignInResults. Failures are routed there to HandleLoginFailure, or to
 * HandleSignInReattemptError once the server has asked for a retry; a retry subscription feeds
 * later results back into the same method. _tileToBeClosed remembers the last error pop-up opened
 * so GetPopupNamesSelectedWithError can report it. InitializeAsync must supply the clinic location
 * before submit or forgot password are used.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Prisatix.MAUI;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Net;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// Represents Sign in page ViewModel
    /// </summary>
    public class SignInViewModel : ViewModelBase
    {
        /// <summary>
        /// Server messages that mean account setup is incomplete, compared case-insensitively in
        /// HandleSignInResults; the first selects SessionConfirmationPending and the second
        /// InitialTransmissionNotComplete.
        /// </summary>
        private const string SetupErrorMessage = "SETUP_ERROR_MESSAGE";
        private const string AlternateSetupErrorMessage = "SETUP_ERROR_MESSAGE_ALTERNATE";

        private bool _isEnable;
        private bool isLogInSuccessful;
        private bool isSignInSuccessful;
        private string emailText = string.Empty;
        private string passwordText = string.Empty;
        private Color submitButtonBackGroundColor;
        private BorderFocusColor _emailFocusColor;
        private BorderFocusColor _passwordFocusColor;
        private bool isToolTipVisible;
        /// <summary>
        /// Last error pop-up opened by this view model, returned by GetPopupNamesSelectedWithError;
        /// stays None until a failure opens one and is never cleared after being read.
        /// </summary>
        private PopUpNames _tileToBeClosed = PopUpNames.None;
        /// <summary>
        /// Set only by InitializeAsync; pushed to the user by UpdateClinicLocation before each
        /// sign-in and forwarded to the forgot-password page.
        /// </summary>
        private ClinicLocations clinicLocation;
        /// <summary>
        /// Read once in the constructor; CreateSignInRequest maps it to the app id sent with every
        /// request.
        /// </summary>
        private readonly DevicePlatformInfo devicePlatformInfo;
        private readonly BorderFocusColor notFocused = BorderFocusColor.UnFocused;
        private readonly BorderFocusColor _borderFocusedSelelected = BorderFocusColor.Focused;
        private readonly BorderFocusColor _borderFocusedError = BorderFocusColor.Error;
        private bool _isEmailValid;
        /// <summary>
        /// Becomes true when the server answers ReAttemptSignIn; from then on HandleSignInResults
        /// sends non-success results to HandleSignInReattemptError instead of HandleLoginFailure,
        /// and nothing in this class sets it back to false.
        /// </summary>
        private bool IsLoginAttemptDisposed;
        /// <summary>
        /// Replaced each time SignUserInWithReattempt runs, and disposed by
        /// NoInternetToReattemptSignIn when the first retry update arrives.
        /// </summary>
        private IDisposable signInRetrySubscription;
        /// <summary>
        /// Entered in OnPageAppearing and left both on page disappearing and on a successful
        /// sign-in result, so the page must have appeared before a success is handled.
        /// </summary>
        private IAction signInPageAction;
        /// <summary>
        /// Counts failed results whose message is one of the two setup strings; it only changes by
        /// increment or reset, so the pop-up fires on the third such result (0, 1, 2, then 3 &gt;
        /// 2) and the count returns to zero, as it also does on success.
        /// </summary>
        private int loopCount = 0;
        private ICommand emailEntryTappedCommand;
        private Command emailEntryUnTappedCommand;
        private ICommand passWordEntryTappedCommand;
        private Command passWordEntryUnTappedCommand;
        private ICommand navigateToDashboard;
        private ICommand forgotPasswordCommand;
        /// <summary>
        /// Builds a logger tagged with SignInViewModel on every access.
        /// </summary>
        private static Serilog.ILogger Logger => Serilog.Log.Logger.ForContext<SignInViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="SignInViewModel" /> class.
        /// </summary>
        public SignInViewModel()
        {
            // Start with no tool tip, not logged in and submit disabled; _isEnable is written
            // directly, so no change notification is raised during construction.
            IsToolTipVisible=false;
            IsLogInSuccessful = false;
            this._isEnable = false;

            this.devicePlatformInfo = v_CrossPlatformService.GetDevicePlatformInfo();

            // Submit runs IsEmailValidIsPasswordEmpty, which only awaits ValidateLoginRequest.
            this.NavigateToDashboard = new Command(this.IsEmailValidIsPasswordEmpty);
            EmailEntryTappedCommand = new Command(this.EmailEntryTappedMethod);
            EmailEntryUnTappedCommand = new Command(this.EmailEntryUnTappedMethod);
            PassWordEntryTappedCommand = new Command(this.PasswordEntryTappedMethod);
            PassWordEntryUnTappedCommand = new Command(this.PasswordEntryUnTappedMethod);
            ForgotPasswordCommand = new Command(this.ForgotPassword);
        }

        /// <summary>
        /// Gets a value indicating whether is log in successful.
        /// </summary>
        public bool IsLogInSuccessful { get => isLogInSuccessful; set => isLogInSuccessful = value; }

        public ICommand EmailEntryTappedCommand { get => emailEntryTappedCommand; set => emailEntryTappedCommand = value; }

        public Command EmailEntryUnTappedCommand { get => emailEntryUnTappedCommand; set => emailEntryUnTappedCommand = value; }

        public ICommand PassWordEntryTappedCommand { get => passWordEntryTappedCommand; set => passWordEntryTappedCommand = value; }

        public Command PassWordEntryUnTappedCommand { get => passWordEntryUnTappedCommand; set => passWordEntryUnTappedCommand = value; }

        private void ForgotPassword()
        {
            // The navigation task is discarded, so its failures are not observed here.
            _ = this.v_NavigationService.NavigateToAsync<ForgotPasswordEnterEmailViewModel>(clinicLocation, false, true);
        }

        /// <summary>
        /// Holds a BorderFocusColor (UnFocused, Focused or Error) for the email border, not a flag.
        /// </summary>
        public BorderFocusColor IsEmailFocused
        {
            get => _emailFocusColor;
            set => SetProperty(ref _emailFocusColor, value);
        }

        public BorderFocusColor IsPasswordFocused
        {
            get => _passwordFocusColor;
            set => SetProperty(ref _passwordFocusColor, value);
        }

        public bool IsEnable
        {
            get => _isEnable;
            set => SetProperty(ref _isEnable, value);
        }

        /// <summary>
        /// Gets or sets the background color.
        /// </summary>
        /// <value>
        /// The submit background color.
        /// </value>
        public Color SubmitButtonBackGroundColor
        {
            get => submitButtonBackGroundColor;

            set => _ = SetProperty(ref submitButtonBackGroundColor, value);
        }

        public string EmailText
        {
            get => emailText;

            set
            {
                // The border turns Focused only when the text really changes from a non-null
                // value; writing the same text leaves the border alone.
                if (emailText != value)
                {
                    if (emailText is not null)
                    {
                        this.IsEmailFocused = _borderFocusedSelelected;
                    }
                }

                _ = SetProperty(ref emailText, value);

                // Any write, even an unchanged one, hides the tool tip, so the !IsToolTipVisible
                // term below is always true here. Example: email "a" with password "" keeps submit
                // disabled, and typing "x" as password then enables it.
                this.IsToolTipVisible = false;

                this.SetSubmitButtonEnabled(emailText.Length > 0 &&
                                          passwordText.Length > 0 &&
                                          !IsToolTipVisible);
            }
        }

        public string PasswordText
        {
            get => passwordText;
            set
            {
                // Unlike EmailText this leaves the tool tip alone, so while the invalid-email tool
                // tip is visible typing a password keeps submit disabled.
                _ = SetProperty(ref passwordText, value);

                this.SetSubmitButtonEnabled(emailText.Length > 0 &&
                                          passwordText.Length > 0 &&
                                          !IsToolTipVisible);
            }
        }

        public bool IsToolTipVisible
        {
            get => isToolTipVisible;
            set => SetProperty(ref isToolTipVisible, value);
        }

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetProperty(ref _isEmailValid, value);
        }

        public ICommand NavigateToDashboard { get => navigateToDashboard; private set => navigateToDashboard = value; }
        public ICommand ForgotPasswordCommand { get => forgotPasswordCommand; private set => forgotPasswordCommand = value; }

        /// <summary>
        /// email entry focus color get change focus  when on tap idle
        /// </summary>
        private void EmailEntryUnTappedMethod()
        {
            // The border drops to UnFocused only without a tool tip, so the Error border set by
            // ValidateLoginRequest survives losing focus.
            if (!IsToolTipVisible)
            {
                IsToolTipVisible = false;
                IsEmailFocused = notFocused;
            }
        }

        /// <summary>
        /// enables or disables the submit button
        /// </summary>
        private void SetSubmitButtonEnabled(bool isEnabled)
        {
            this.IsEnable = isEnabled;
        }

        private void PasswordEntryTappedMethod()
        {
            this.IsPasswordFocused = _borderFocusedSelelected;
        }

        /// <summary>
        /// password entry focus color get change focus  when on tap idle
        /// </summary>
        private void PasswordEntryUnTappedMethod()
        {
            this.IsPasswordFocused = notFocused;
        }

        /// <summary>
        /// set focus color to email field and close the keyboard while a pop up is shown
        /// </summary>
        private void EmailEntryTappedMethod()
        {
            // The keyboard is hidden whenever a pop-up is on screen, so tapping the field does not
            // raise it over the pop-up.
            if (v_PopUpService.IsPopUpVisible())
            {
                ViewModelLocator.Resolve<IDependencyService>().Get<IKeyboardHelper>().HideKeyboard();
            }

            // Same guard as on un-tap: while the tool tip shows, the Error border is kept instead
            // of switching to Focused.
            if (!IsToolTipVisible)
            {
                IsToolTipVisible = false;
                this.IsEmailFocused = _borderFocusedSelelected;
            }
        }

        /// <summary>
        /// This method will handle the login failed response coming from PatinetManagementGateway.
        /// </summary>
        /// <param name="signInResult">signInResult.</param>
        private void HandleLoginFailure(SignInResult signInResult)
        {
            // The message is matched case-insensitively against SignInStatus names (Enum.TryParse
            // also accepts numeric text). Listed statuses open their own pop-up and record it; a
            // parsed but unlisted status does nothing; only a message that fails to parse,
            // including null, falls through to HandleLoginReAttemptError.
            if (Enum.TryParse(signInResult.ErrorMessage, true, out SignInStatus status))
            {
                switch (status)
                {
                    case SignInStatus.PatientDiscontinued:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.DiscontinuedPatientPopUp);
                        this._tileToBeClosed = PopUpNames.DiscontinuedPatientPopUp;
                        return;
                    case SignInStatus.SignUpNotComplete:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.SystemTemporarilyUnavailablePopUp, errorCode: new ErrorCodeContainer(ErrorCodes.InvalidAccountTypeLogIn));
                        this._tileToBeClosed = PopUpNames.SystemTemporarilyUnavailablePopUp;
                        return;
                    case SignInStatus.InvalidMonitor:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.InvalidMonitorTypePopUp);
                        this._tileToBeClosed = PopUpNames.InvalidMonitorTypePopUp;
                        return;
                    case SignInStatus.InvalidRequest:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.SystemTemporarilyUnavailablePopUp, errorCode: new ErrorCodeContainer(ErrorCodes.NullRequest));
                        this._tileToBeClosed = PopUpNames.SystemTemporarilyUnavailablePopUp;
                        return;
                    // Switches to retry mode, starts a background retry and opens the progress
                    // page without awaiting the navigation.
                    case SignInStatus.ReAttemptSignIn:
                        this.IsLoginAttemptDisposed = true;
                        this.SignUserInWithReattempt();
                        _ = this.v_NavigationService.NavigateToAsync<SignUpProgressViewModel>(true, false, true);
                        return;
                    case SignInStatus.AccountLockedOut:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.LockedOutPopUp, errorCode: new ErrorCodeContainer(ErrorCodes.UserAccountIsLockedLogIn));
                        this._tileToBeClosed = PopUpNames.LockedOutPopUp;
                        return;
                    case SignInStatus.RCLink:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.LockedOutTemporaryPopUp);
                        this._tileToBeClosed = PopUpNames.LockedOutTemporaryPopUp;
                        return;
                    case SignInStatus.DeviceBlacklisted:
                        this.v_PopUpService.GeneratePopUp(PopUpNames.LockedOutPopUp, errorCode: new ErrorCodeContainer(ErrorCodes.UUIDBlacklistedLogIn));
                        this._tileToBeClosed = PopUpNames.LockedOutPopUp;
                        return;
                    default:
                        return;
                }
            }
            this.HandleLoginReAttemptError(signInResult);
        }

        internal void SignUserInWithReattempt()
        {
            // Does nothing when there is no user; the request is rebuilt from the current
            // EmailText and PasswordText.
            if (v_PellaRelUser != null)
            {
                v_PellaRelUser.ReAttemptSignIn(CreateSignInRequest());
                this.signInRetrySubscription = v_PellaRelUser.SignInRetryAttemptUpdate.Subscribe(this.NoInternetToReattemptSignIn);
            }
        }

        private void NavigateBackToSignUpSignIn()
        {
            // Reached from the retry subscription callback, so the page reset is sent to the main
            // thread.
            v_CrossPlatformService.InvokeOnMainThread(this.ReInitializeSignUpSignIn);
        }

        private void HandleLoginReAttemptError(SignInResult signInResult)
        {
            // A null result returns without opening any pop-up.
            if (null == signInResult)
            {
                return;
            }

            switch (signInResult.Status)
            {
                // For MeaningfulError, 401 opens the sign-in-failed pop-up and 503 the server-down
                // pop-up; any other code is logged and shown with a masked code built from the
                // numeric status and message, for example 404 for NotFound.
                case ApiCallStatus.MeaningfulError:
                    switch (signInResult.HttpStatusCode)
                    {
                        case HttpStatusCode.Unauthorized:
                            this.v_PopUpService.GeneratePopUp(PopUpNames.SignInFailedPopUp, this);
                            this._tileToBeClosed = PopUpNames.SignInFailedPopUp;
                            break;
                        case HttpStatusCode.ServiceUnavailable:
                            this.v_PopUpService.GeneratePopUp(PopUpNames.CareLinkServerDownPopUp, this);
                            this._tileToBeClosed = PopUpNames.CareLinkServerDownPopUp;
                            break;
                        default:
                            Logger.Error("Patient Login Failed - {0} - {1}", signInResult?.ErrorCode, signInResult?.HttpStatusCode);
                            var maskedErrorCode = ErrorCodeContainer.GetMaskedErrorCode((int)signInResult.HttpStatusCode, signInResult.ErrorMessage);
                            v_PopUpService.GeneratePopUp(PopUpNames.SystemTemporarilyUnavailablePopUp, errorCode: new ErrorCodeContainer(ErrorCodes.HttpErrorAvailable, maskedErrorCode));
                            this._tileToBeClosed = PopUpNames.SystemTemporarilyUnavailablePopUp;
                            break;
                    }
                    break;
                case ApiCallStatus.NetworkException:
                    this.v_PopUpService.GeneratePopUp(PopUpNames.NetworkConnectivityPopUp, this);
                    this._tileToBeClosed = PopUpNames.NetworkConnectivityPopUp;
                    break;
                case ApiCallStatus.ServerError:
                    // Server errors pass the result's AvailableIn value to the pop-up rather than
                    // this view model.
                    this.v_PopUpService.GeneratePopUp(PopUpNames.CareLinkServerDownPopUp, signInResult.AvailableIn);
                    this._tileToBeClosed = PopUpNames.CareLinkServerDownPopUp;
                    break;
                default:
                    break;
            }
        }

        private SignInRequest CreateSignInRequest()
        {
            int mobileAppId;
            // Android maps to app id 1 and every other platform to 2; the push token is always
            // sent empty.
            switch (devicePlatformInfo)
            {
                case DevicePlatformInfo.Android:
                    mobileAppId = 1;
                    break;
                default:
                    mobileAppId = 2;
                    break;
            }

            return new SignInRequest()
            {
                UserName = EmailText,
                Password = PasswordText,
                MobileAppId = mobileAppId,
                PushToken = string.Empty
            };
        }

        /// <summary>
        /// This navigate user to landing page
        /// </summary>
        /// <returns>User navigation page</returns>
        internal async Task NavigateUserAsync()
        {
            // Three outcomes: unconfirmed account name goes to the check-email page, confirmed but
            // not enrolled goes to the waiting-for-enrollment page, and confirmed and enrolled
            // runs the push permission check with HandleNavigation as its callback.
            if (v_PellaRelUser.UserAccountState.IsUserAccountNameConfirmed)
            {
                if (v_PellaRelUser.UserAccountState.IsPatientEnrolled)
                {
                    await PerformPushNotificationPermissionCheck(HandleNavigation);
                }
                else
                {
                    await v_NavigationService.ReInitializeAsync<SignUpWaitingForEnrollmentViewModel>(null);
                }
            }
            else
            {
                await v_NavigationService.ReInitializeAsync<RegisteredCheckEmailViewModel>(null);
            }
        }

        /// <summary>
        /// This methos handle the sign in results
        /// </summary>
        /// <param name="signInResults">signInResults</param>
        private void HandleSignInResults(SignInResult signInResults)
        {
            if (signInResults.Status != ApiCallStatus.Success)
            {
                // Every failed result first closes the waiting pop-up on the main thread, before
                // the cases below are chosen.
                v_CrossPlatformService.InvokeOnMainThread(CloseSignInWaitingPopUp);

                if (signInResults.ErrorMessage != null &&
                    (signInResults.ErrorMessage.Equals(SetupErrorMessage, StringComparison.InvariantCultureIgnoreCase) ||
                     signInResults.ErrorMessage.Equals(AlternateSetupErrorMessage, StringComparison.InvariantCultureIgnoreCase)))
                {
                    loopCount++;
                }

                // Checked before the retry-mode test, so a third setup error shows the setup
                // pop-up even during retries.
                if (loopCount > 2)
                {
                    v_CrossPlatformService.InvokeOnMainThread(ShowSetupNotCompletedPopUp);
                    this._tileToBeClosed = PopUpNames.SignUpSetupNotCompletedPopUp;
                    loopCount = 0;
                    return;
                }

                // Before any retry request, failures are handled on the main thread; after one,
                // they go to HandleSignInReattemptError on the calling thread.
                if (!this.IsLoginAttemptDisposed)
                {
                    v_CrossPlatformService.InvokeOnMainThread(HandleFailure);
                    return;
                }

                this.HandleSignInReattemptError(signInResults);
                return;
            }

            // Success path: the page action is left before the device check, so it is left even
            // when setup is still pending.
            this.signInPageAction.LeaveAction();

            // With setup pending only the waiting pop-up is closed; IsLogInSuccessful stays false
            // and the profile is not updated.
            if (signInResults.DeviceCommStatus != null && this.IsDeviceSetupPending(signInResults))
            {
                v_CrossPlatformService.InvokeOnMainThread(CloseSignInWaitingPopUp);
                return;
            }

            this.IsLogInSuccessful = true;

            // Only the email address is filled in the new profile data.
            var updatedProfileData = new ProfileData()
            {
                EmailAddress = this.EmailText,
            };

            v_PellaRelUser.UserAccountState.UpdateUserProfile(updatedProfileData);

            loopCount = 0;

            // Raising SignInFlow hands control to the platform state handlers; this method does
            // not navigate and, on this path, does not close the waiting pop-up.
            ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.SignInFlow);

            void CloseSignInWaitingPopUp()
            {
                this.v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
            }

            void ShowSetupNotCompletedPopUp()
            {
                // The message tested here is the one that just pushed the count past two, so it is
                // non-null and matches a constant; anything other than SetupErrorMessage selects
                // InitialTransmissionNotComplete.
                var errorCode = signInResults.ErrorMessage.Equals(SetupErrorMessage, StringComparison.InvariantCultureIgnoreCase)
                    ? ErrorCodes.SessionConfirmationPending
                    : ErrorCodes.InitialTransmissionNotComplete;
                this.v_PopUpService.GeneratePopUp(PopUpNames.SignUpSetupNotCompletedPopUp, errorCode: new ErrorCodeContainer(errorCode));
            }

            void HandleFailure()
            {
                this.HandleLoginFailure(signInResults);
            }
        }

        private void HandleSignInReattemptError(SignInResult signInRetryResult)
        {
            // Unlike HandleLoginFailure, a message that does not parse as a SignInStatus is
            // dropped with no pop-up.
            if (!Enum.TryParse(signInRetryResult.ErrorMessage, true, out SignInStatus status))
            {
                return;
            }

            // Both statuses start another retry round; every other parsed status goes to
            // HandleLoginFailure, whose ReAttemptSignIn branch therefore is not reached from here.
            if (status == SignInStatus.ReAttemptSignIn || status == SignInStatus.DeviceNotFound)
            {
                this.SignUserInWithReattempt();
                return;
            }

            this.HandleLoginFailure(signInRetryResult);
        }

        private bool IsDeviceSetupPending(SignInResult signInResult)
        {
            // An Incomplete setup status always counts as pending, whatever the interrogation flag
            // says.
            if (signInResult.DeviceCommStatus != null && signInResult.DeviceCommStatus.SetupStatus == DeviceSetupStatus.Incomplete)
            {
                return true;
            }

            if (signInResult.DeviceCommStatus == null || signInResult.DeviceCommStatus.InitialInterrogationComplete)
            {
                return false;
            }

            if (v_PellaRelUser.UserAccountState == null)
            {
                return false;
            }

            // With the initial interrogation not done, setup counts as pending only once a full
            // day has passed since first authentication, on local time. Example: first
            // authenticated Monday 10:00, a result at Tuesday 09:00 returns false and Tuesday
            // 10:00 returns true.
            return v_PellaRelUser.UserAccountState.UserFirstAuthenticatedTime.AddDays(1d) <= DateTime.Now;
        }

        /// <summary>
        /// Gets the pop up that is to be closed.
        /// </summary>
        public PopUpNames GetPopupNamesSelectedWithError()
        {
            return this._tileToBeClosed;
        }

        /// <summary>
        /// This will verify whether to show the tool tip and proceed with sign in
        /// </summary>
        public async Task ValidateLoginRequest()
        {
            // IsEmailValid is only read in this class. When false, the tool tip shows, submit is
            // disabled and the border turns Error, and no request is sent.
            if (!IsEmailValid)
            {
                IsToolTipVisible = true;
                SetSubmitButtonEnabled(false);
                IsEmailFocused = _borderFocusedError;
                IsEnable = false;
                return;
            }

            v_PellaRelUser.UpdateClinicLocation(clinicLocation);
            // The waiting pop-up opens before the reachability check; if the network is
            // unreachable this method returns without sending a request or closing the pop-up.
            this.v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);

            if (await this.IsRemoteNetworkReachable(true, default))
            {
                var signInResults = await v_PellaRelUser.SignUserIn(CreateSignInRequest());
                this.HandleSignInResults(signInResults);
            }
        }

        public override Task InitializeAsync(object navigationData)
        {
            // navigationData must be a boxed ClinicLocations; null or another type makes this cast
            // throw.
            clinicLocation = (ClinicLocations)navigationData;
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// This pages will be appearing
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">EventArgs e</param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            // Each appearance enters a new action and replaces the stored reference.
            this.signInPageAction = ApplicationContainer.Resolve<IPrisatix>().EnterAction("SIGN_IN_PAGE_ACTION");
            base.OnPageAppearing(sender, e);
        }

        /// <summary>
        /// This pages appears to be diappearing
        /// </summary>
        /// <param name="sender">Sender Object</param>
        /// <param name="e">EventArgs e</param>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            this.signInPageAction.LeaveAction();
            base.OnPageDisappearing(sender, e);
        }

        /// <summary>
        /// This will handle the platform event.
        /// </summary>
        /// <param name="platformEvent">platformEvent</param>
        public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            // Logout always clears the password; the email is cleared and the main tabbed page
            // opened only after HandleNavigation has completed a sign-in. Events other than the
            // three handled here are ignored without calling the base.
            if(platformEvent == PlatformEvents.LogOutFlow)
            {
                this.PasswordText = string.Empty;
                if (this.isSignInSuccessful)
                {
                    this.EmailText = string.Empty;
                    _ = this.v_NavigationService.NavigateToAsync<MainTabbedPageViewModel>(null, false, true);
                }
            }
            else if (platformEvent == PlatformEvents.SignUpFlow)
            {
                if (!this.isSignInSuccessful)
                {
                    // The platform check runs only before a completed sign-in, and its task is not
                    // awaited.
                    this.GetPlatformStatusCheckAsync(HandleAppPlatformEvents).ConfigureAwait(false);
                }
            }
            else if (platformEvent == PlatformEvents.NetworkError)
            {
                base.HandleAppPlatformEvent(PlatformEvents.NetworkError);
            }
        }

        /// <summary>
        /// Navigate to DashBoard
        /// </summary>
        private async void IsEmailValidIsPasswordEmpty()
        {
            // Being async void, exceptions from ValidateLoginRequest are not returned to the
            // command and surface on the synchronization context.
            await this.ValidateLoginRequest();
        }

        /// <summary>
        /// Thsi Action is perform when signin retry event is trigger
        /// </summary>
        /// <param name="signInResult">signInResult</param>
        private void NoInternetToReattemptSignIn(SignInResult signInResult)
        {
            // Disposing first means each subscription handles only one retry update; a null update
            // sends the user back to the sign-up/sign-in page.
            this.signInRetrySubscription?.Dispose();
            if (null != signInResult)
            {
                this.HandleSignInResults(signInResult);
            }
            else
            {
                this.NavigateBackToSignUpSignIn();
            }
        }

        private async void ReInitializeSignUpSignIn()
        {
            await this.v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
        }

        /// <summary>
        /// Navigates to the main page once the push notification permission check completes.
        /// </summary>
        /// <param name="result">result</param>
        private async void HandleNavigation(bool result)
        {
            // Both branches end on the main tabbed page: a granted permission registers for push
            // first, a refused one runs VerifyPushNotificationPermissionOff first.
            if (result)
            {
                ApplicationContainer.Resolve<IPlatformService>().RegisterPush();
                await this.v_NavigationService.ReInitializeAsync<MainTabbedPageViewModel>(null);
            }
            else
            {
                await this.VerifyPushNotificationPermissionOff();
                await this.v_NavigationService.ReInitializeAsync<MainTabbedPageViewModel>(null);
            }

            // Set only after navigation finishes; HandleAppPlatformEvent uses it to decide logout
            // and sign-up handling.
            isSignInSuccessful = true;
        }

        private void HandleAppPlatformEvents(List<PlatformCheckStatus> statuses)
        {
            // Only the first status is checked, so an empty list throws. A failed check clears
            // both fields and returns to the sign-up/sign-in page.
            if (statuses[0] != PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS)
            {
                this.EmailText = string.Empty;
                this.PasswordText = string.Empty;
                _ = this.v_NavigationService.NavigateToAsync<SignUpSignInViewModel>(null, false, true);
            }
        }
    }
}
