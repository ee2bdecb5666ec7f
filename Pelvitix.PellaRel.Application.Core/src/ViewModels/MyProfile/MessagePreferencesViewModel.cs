using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Microsoft.Maui.Controls;
using Serilog;
using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile
{
    /// <summary>
    /// MessagePreferences ViewModel Class
    /// </summary>
    public class MessagePreferencesViewModel : ViewModelBase
    {
        private static ICareLinkGateways s_careLinkGateways;

        #region private fields

        private bool _smsOptionAvailable;
        private bool _emailOptionAvailable;
        private bool _pushOptionAvailable;
        private bool _textMessageButtonToggled;
        private bool _emailEnabled;
        private bool _smsEnabled;
        private bool _pushEnabled;
        private bool _hasPhoneNumber;
        private bool _isSmsVerified;
        private string _userPhoneNumber;
        private UserMessageSettings _userMsgSettings;
        private static UserMessageSettings s_prevMsgSettings;
        private static bool s_msgPrevVerified;
        private bool _isVerificationSectionVisible;        
        private CareLinkIdentity _providerIdentity;

        #endregion private fields

        private static ILogger logger => Log.Logger.ForContext<MessagePreferencesViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="MessagePreferencesViewModel"/> class.
        /// </summary>
        public MessagePreferencesViewModel()
        {
            _userPhoneNumber = string.Empty;
            _userMsgSettings = new UserMessageSettings();
            LoadPreviousSettings();
            _ = GetCareLinkGateways();

            ProviderIdentity = (CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId);
            RegisterBackButton(BackButtonCommand);
        }

        /// <summary>
        /// Restores the previously loaded message settings
        /// </summary>
        private void LoadPreviousSettings()
        {
            if (PrevMsgSettings != null)
            {
                v_UserPhoneNumber = v_PellaRelUser?.UserAccountState?.UserProfile?.MobilePhone;
                _emailEnabled = PrevMsgSettings.MessagePreferences.Email;
                _pushEnabled = PrevMsgSettings.MessagePreferences.Push;
                _smsEnabled = PrevMsgSettings.MessagePreferences.Sms;
            }
        }

        /// <summary>
        /// On page appear, will be called when the page is rendered
        /// </summary>
        /// <param name="sender">Sender object of appearing event</param>
        /// <param name="e">Event object of event being passed</param>
        public override async void OnPageAppearing(object sender, EventArgs e)
        {
            base.OnPageAppearing(sender, e);
            await SmsEnabledVerificationOnLoad();
        }

        #region Presentation Properties

        /// <summary>
        /// Gets or sets smsOptionAvailable
        /// </summary>
        public bool SmsOptionAvailable
        {
            get => _smsOptionAvailable;

            private set => SetProperty(ref _smsOptionAvailable, value);
        }

        /// <summary>
        /// Gets or sets emailOptionAvailable
        /// </summary>
        public bool EmailOptionAvailable
        {
            get => _emailOptionAvailable;

            private set => SetProperty(ref _emailOptionAvailable, value);
        }

        /// <summary>
        /// Gets or sets pushOptionAvailable
        /// </summary>
        public bool PushOptionAvailable
        {
            get => _pushOptionAvailable;

            private set => SetProperty(ref _pushOptionAvailable, value);
        }

        /// <summary>
        /// Gets previous message settings
        /// </summary>
        public static UserMessageSettings PrevMsgSettings { get => s_prevMsgSettings; set => s_prevMsgSettings = value; }

        /// <summary>
        /// Gets the display value for the form data 
        /// </summary>
        public bool FormDataChanged
        {
            get
            {
                if (PrevMsgSettings != null)
                {

                    if (PrevMsgSettings.MessagePreferences.Push != _pushEnabled)
                    {
                        return true;
                    }
                    else if (PrevMsgSettings.MessagePreferences.Email != _emailEnabled)
                    {
                        return true;
                    }
                    else if (PrevMsgSettings.MessagePreferences.Sms != _smsEnabled)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Gets previous message Verified status
        /// </summary>
        public static bool MsgPrevVerified { get => s_msgPrevVerified; set => s_msgPrevVerified = value; }

        /// <summary>
        /// Gets a value indicating whether TextMessageButtonToggled is true or false
        /// </summary>
        public bool TextMessageButtonToggled
        {
            get
            {
                if (PrevMsgSettings?.MessagePreferences.Sms == SmsEnabled)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether TextMessage Button is Enabled or Disabled
        /// </summary>
        public bool TextMessageButtonEnabled => SmsEnabled;

        /// <summary>
        /// Gets AsyncRelayCommand SaveCommand
        /// </summary>
        public IAsyncRelayCommand SaveCommand => new AsyncRelayCommand(TrySavePreference);

        /// <summary>
        /// Gets Command EditProfile
        /// </summary>
        public ICommand EditProfileCommand => new Command(EditUserProfileTapped);

        /// <summary>
        /// Gets a value indicating whether the verification section is visible or not
        /// </summary>
        public bool IsVerificationSectionVisible
        {
            get => _isVerificationSectionVisible;
            private set => SetProperty(ref _isVerificationSectionVisible, value);
        }

        /// <summary>
        ///  Gets or Sets ProviderIdentity
        /// </summary>
        public CareLinkIdentity ProviderIdentity
        {
            get => _providerIdentity;
            private set => _providerIdentity = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this is SMSVerifed Value
        /// </summary>
        public bool IsSmsVerified
        {
            get => !_isSmsVerified;
            private set => SetProperty(ref _isSmsVerified, value);
        }

        /// <summary>
        /// Gets or sets UserPhoneNumber
        /// </summary>
        public string v_UserPhoneNumber
        {
            get => _userPhoneNumber;
            set => _userPhoneNumber = value;
        }

        /// <summary>
        /// Gets a AsyncSMSCommand
        /// </summary>
        public IAsyncRelayCommand VerifySMSCommand => new AsyncRelayCommand(TryVerifySMS);

        /// <summary>
        /// Gets or sets a value indicating whether email option is enabled or disabled
        /// </summary>
        public bool EmailEnabled
        {
            get => _emailEnabled;
            set => SetProperty(ref _emailEnabled, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether sms option is enabled or disabled
        /// </summary>
        public bool SmsEnabled
        {
            get => _smsEnabled;

            set
            {
                SetProperty(ref _smsEnabled, value);
                OpenSmsPhonePopup();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether push option is enabled or disabled
        /// </summary>
        public bool PushEnabled
        {
            get => _pushEnabled;
            set => SetProperty(ref _pushEnabled, value);
        }
        #endregion Presentation Properties

        #region private functions

        /// <summary>
        /// Gets CareLinkGateway
        /// </summary>
        /// <returns>CareLinkGateway</returns>
        public static ICareLinkGateways GetCareLinkGateways()
        {
            s_careLinkGateways ??= ViewModelLocator.Resolve<ICareLinkGateways>();
            return s_careLinkGateways;
        }

        /// <summary>
        /// Sets CareLinkGateways
        /// </summary>
        /// <param name="careLinkGateways">ICareLinkGateways</param>
        public static void SetCareLinkGateways(ICareLinkGateways careLinkGateways)
        {
            s_careLinkGateways = careLinkGateways;
        }

        /// <summary>
        /// Handles API call failure and returns a task
        /// </summary>
        /// <param name="result">result</param>
        /// <returns>Task</returns>                
        protected override Task HandleAPICallFailure(BasicApiResult result)
        {
            if (result.Status == ApiCallStatus.MeaningfulError && result.HttpStatusCode == HttpStatusCode.InternalServerError && result.ResponseContent.Contains("CL401"))
            {
                return Task.FromResult(0);
            }

            return base.HandleAPICallFailure(result);
        }

        /// <summary>
        /// Loads the message preferences when the network is available, otherwise shows the connectivity popup
        /// </summary>
        private async Task SmsEnabledVerificationOnLoad()
        {
            if (HasInternetConnection())
            {
                await GetMessagePreferences();
            }
            else
            {
                GenericPopup(PopUpNames.NetworkConnectivityPopUp, null, null, null);
            }
        }

        /// <summary>
        /// Gets message prefrence
        /// </summary>
        private async Task GetMessagePreferences()
        {
            GenericPopup(PopUpNames.SignInWaitingPopUp, null, null, null);
            ApiResult<UserMessageSettings> result = await s_careLinkGateways.GetMessagePreferences(ProviderIdentity);

            if (result.Status == ApiCallStatus.Success)
            {
                _userMsgSettings = result.ResultData;
                MsgPrevVerified = true;
                await GetProfileDataForVerification();

            }
            else
            {
                HandleGenericFailures(result);
            }

            PrevMsgSettings = _userMsgSettings;
        }

        /// <summary>
        /// Saves the preferences, asking for confirmation first when text messages were switched on
        /// </summary>
        private async Task TrySavePreference()
        {
            _textMessageButtonToggled = TextMessageButtonToggled && TextMessageButtonEnabled;

            if (_textMessageButtonToggled)
            {
                v_CrossPlatformService.InvokeOnMainThread(() => ShowTextSentConfirmation());
            }
            else
            {
                await SetMessagePreference();
            }
        }

        /// <summary>
        /// Set Message Preference
        /// </summary>
        private async Task SetMessagePreference()
        {
            if (FormDataChanged)
            {
                if (!HasInternetConnection())
                {
                    GenericPopup(PopUpNames.NetworkConnectivityPopUp, null, null, null);
                    return;
                }

                v_CrossPlatformService.InvokeOnMainThread(() => ShowWaitingPopUp());
                ICareLinkGateways careLinkGateways = GetCareLinkGateways();
                CareLinkIdentity providerIdentity = (CareLinkIdentity)v_ApplicationService.GetProviderIdentity(DeviceCommunicationId);
                MessagePreferences messagePreferences = new MessagePreferences()
                {
                    Email = EmailEnabled,
                    Sms = SmsEnabled,
                    Push = PushEnabled
                };

                try
                {
                    ApiResult<BasicApiResult> setMessagePreferencesResult = await careLinkGateways.EditMessagePreferences(providerIdentity, messagePreferences);
                    await HandleSetMessagePreferenceResult(setMessagePreferencesResult, careLinkGateways, providerIdentity);
                }
                catch (Exception ex)
                {
                    LogError(ex);
                }

                careLinkGateways = null;
                providerIdentity = null;
            }
            else
            {
                await v_NavigationService.RemoveFromStackAsync();
            }
        }

        /// <summary>
        /// Hanldes Message preference result
        /// </summary>
        /// <param name="result">BasicApiResult</param>
        /// <param name="careLinkGateways">careLinkGateways</param>
        /// <param name="providerIdentity">providerIdentity</param>
        /// <returns>Task</returns>
        private async Task HandleSetMessagePreferenceResult(ApiResult<BasicApiResult> result, ICareLinkGateways careLinkGateways, CareLinkIdentity providerIdentity)
        {
            if (result.Status == ApiCallStatus.Success)
            {
                PrevMsgSettings.MessagePreferences.Email = EmailEnabled;
                PrevMsgSettings.MessagePreferences.Push = PushEnabled;
                PrevMsgSettings.MessagePreferences.Sms = SmsEnabled;

                ApiResult<UserMessageSettings> getMessagePreferencesResult = await careLinkGateways.GetMessagePreferences(providerIdentity);

                if (getMessagePreferencesResult.ResultData != null)
                {
                    _userMsgSettings = getMessagePreferencesResult.ResultData;
                    bool isEmailVerificationNeeded = !getMessagePreferencesResult.ResultData.IsEmailVerified && EmailEnabled;

                    v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.ClosePopUp());

                    PreferencesSaved(isEmailVerificationNeeded);
                }
                else
                {
                    HandleGenericFailures(getMessagePreferencesResult);
                }
            }
            else
            {
                if (PrevMsgSettings != null)
                {
                    EmailEnabled = PrevMsgSettings.MessagePreferences.Email;
                    PushEnabled = PrevMsgSettings.MessagePreferences.Push;
                    SmsEnabled = PrevMsgSettings.MessagePreferences.Sms;
                }

                HandleGenericFailures(result);
            }
        }

        /// <summary>
        /// Navigates after the preferences were saved
        /// </summary>
        /// <param name="verificationRequired">isVerificationRequired</param>
        private void PreferencesSaved(bool verificationRequired)
        {
            if (verificationRequired)
            {
                v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<RegisteredCheckEmailViewModel>());
                return;
            }

            if (_textMessageButtonToggled)
            {
                return;
            }

            v_CrossPlatformService.InvokeOnMainThread(() => NavigateBack());
        }

        /// <summary>
        /// Throws an error
        /// </summary>
        /// <param name="error">Error should be passed as a exception</param>
        private void LogError(System.Exception error)
        {
            logger.Error(error, "MessagePreferences");
        }

        /// <summary>
        /// Opens SMS Phone Popup
        /// </summary>
        private void OpenSmsPhonePopup()
        {
            if (string.IsNullOrEmpty(v_UserPhoneNumber) && SmsEnabled)
            {
                GenericPopup(PopUpNames.MessagePreferencesEnterMobilePhoneNumberPopUp, null, null, null);
                SmsEnabled = false;
            }
        }

        /// <summary>
        /// Closes the waiting popup and shows a popup for the failed call
        /// </summary>
        /// <param name="apiResult">Error should be passed as generic</param>
        private void HandleGenericFailures<T>(ApiResult<T> apiResult)
        {
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp));

            if (apiResult == null)
                return;

            switch (apiResult.Status)
            {
                case ApiCallStatus.NetworkException:
                    GenericPopup(PopUpNames.NetworkConnectivityPopUp, null, null, null);
                    return;
                case ApiCallStatus.MeaningfulError:
                    if (apiResult.HttpStatusCode == HttpStatusCode.Unauthorized)
                    {
                        return;
                    }
                    break;

                case ApiCallStatus.ServerError:
                    GenericPopup(PopUpNames.CareLinkServerDownPopUp, apiResult.AvailableIn, null, null);
                    return;
            }

            logger.Error("MessagePreferences Unknown Error - ErrorCode={0}, HttpStatus={1}, ApiStatus={2}", apiResult.ErrorCode, apiResult.HttpStatusCode, apiResult.Status);
            int errorCode = ErrorCodeContainer.GetMaskedErrorCode((int)apiResult.HttpStatusCode, apiResult.ErrorMessage);
            GenericPopup(PopUpNames.SystemTemporarilyUnavailablePopUp, null, null, new ErrorCodeContainer(ErrorCodes.HttpErrorAvailable, errorCode));
        }

        /// <summary>
        /// Gets data from ProfileApi
        /// </summary>
        public async Task GetProfileDataForVerification()
        {
            ApiResult<UserProfile> result = await s_careLinkGateways.GetProfile(this.ProviderIdentity);
            if (result?.Status == ApiCallStatus.Success)
            {
                v_PellaRelUser.UserAccountState.UpdateProfileInformation(result.ResultData);
                await v_PellaRelUser.UserAccountState.UpdatePatientID(result.ResultData.PatientId);
                await v_PellaRelUser.UserAccountState.UpdateMessageBoxID(result.ResultData.MessageBoxId);
                await v_PellaRelUser.UserAccountState.UpdateTenantID(result.ResultData.TenantId);
            }
            else
            {
                HandleGenericFailures(result);
            }

            UpdateUI();
            OnProfileDataFetched();
        }

        /// <summary>
        /// Handles message preference UI updates
        /// </summary>
        private void UpdateUI()
        {
            if (_userMsgSettings != null)
            {
                if (v_PellaRelUser.UserAccountState.UserProfile != null)
                {
                    v_UserPhoneNumber = v_PellaRelUser.UserAccountState.UserProfile.MobilePhone;
                    _hasPhoneNumber = !string.IsNullOrEmpty(v_UserPhoneNumber);
                }

                MessageDeliveryMethod[] messageDeliveryMethods = _userMsgSettings.SupportedMessageDeliveryMethods;

                EmailOptionAvailable = messageDeliveryMethods != null && messageDeliveryMethods.Contains(MessageDeliveryMethod.Email);
                SmsOptionAvailable = messageDeliveryMethods != null && messageDeliveryMethods.Contains(MessageDeliveryMethod.Sms);
                PushOptionAvailable = messageDeliveryMethods != null && messageDeliveryMethods.Contains(MessageDeliveryMethod.Push);

                SmsEnabled = _userMsgSettings.MessagePreferences.Sms;
                EmailEnabled = _userMsgSettings.MessagePreferences.Email;
                PushEnabled = _userMsgSettings.MessagePreferences.Push;
            }
        }

        /// <summary>
        /// Sets Verification Section on page load
        /// </summary>
        private void OnProfileDataFetched()
        {
            v_CrossPlatformService.InvokeOnMainThread(() => CloseWaitingPopUp());

            if (_userMsgSettings != null)
            {
                IsSmsVerified = _userMsgSettings.IsSmsVerified && _hasPhoneNumber;

                if (!_userMsgSettings.IsEmailVerified)
                {
                    NavigateToCheckEmail();
                    return;
                }
            }

            IsVerificationSectionVisible = IsVerificationSectionRequired();
        }

        /// <summary>
        /// Navigates to the check email screen
        /// </summary>
        private void NavigateToCheckEmail()
        {
            v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<RegisteredCheckEmailViewModel>());
        }

        /// <summary>
        /// Checks Verification Section on page load
        /// </summary>
        /// <returns>bool</returns>
        private bool IsVerificationSectionRequired()
        {
            return _hasPhoneNumber && IsSmsVerified && _smsEnabled;
        }

        /// <summary>
        /// Request SMS Verification
        /// </summary>
        /// <returns>Task</returns>
        private async Task VerifySMS()
        {
            BasicApiResult result = await s_careLinkGateways.RequestSmsVerification(ProviderIdentity);
            if (result.Status == ApiCallStatus.Success)
            {
                GenericPopup(PopUpNames.MessagePreferencesTextSentConfirmationPopUp, null, null, null);
            }
            else
            {
                await HandleAPICallFailure(result);
            }
        }

        /// <summary>
        /// Shows the text sent confirmation and saves the preferences when it is closed
        /// </summary>
        private void ShowTextSentConfirmation()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.MessagePreferencesTextSentConfirmationPopUp, null, async (value) =>
            {
                await SetMessagePreference();
            }, null);
        }

        /// <summary>
        /// Checks whether remote host is reachable and requests the SMS verification
        /// </summary>        
        private async Task TryVerifySMS()
        {
            if (await IsRemoteNetworkReachable(true))
            {
                GenericPopup(PopUpNames.SignInWaitingPopUp, null, null, null);
                await VerifySMS();
            }
        }

        /// <summary>
        /// Shows the waiting screen popup
        /// </summary>
        private void ShowWaitingPopUp()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp, null, null, null);
        }

        /// <summary>
        /// Closes the waiting screen popup
        /// </summary>
        private void CloseWaitingPopUp()
        {
            v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
        }

        /// <summary>
        /// Removes the current screen from the navigation stack
        /// </summary>
        private void NavigateBack()
        {
            v_NavigationService.RemoveFromStackAsync();
        }

        /// <summary>
        /// Closes the open popups on the main thread
        /// </summary>
        private void CloseOpenPopUps()
        {
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.ClosePopUp());
        }

        /// <summary>
        /// Closes the open popups and shows the given popup on the main thread
        /// </summary>
        /// <param name="popupName">Popup to show</param>
        /// <param name="obj">Popup data</param>
        /// <param name="value">Popup button callback</param>
        /// <param name="errorCode">Error code to show</param>
        private void GenericPopup(PopUpNames popupName, object obj, Action<PopupButtonId> value = null, ErrorCodeContainer errorCode = null)
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                CloseOpenPopUps();
                PopUpName = popupName;
                v_PopUpService.GeneratePopUp(PopUpName, obj, value, errorCode);
            });
        }

        /// <summary>
        /// Checks FormDataChanged and proceeds accordingly.
        /// </summary>
        private void EditUserProfileTapped()
        {
            if (FormDataChanged)
            {
                GenericPopup(PopUpNames.DiscardConfirmationPopUp, null, HandelDiscardPopUPEvents, null);
            }
            else
            {
                v_NavigationService.NavigateToAsync<EditProfileViewModel>();
            }
        }

        /// <summary>
        /// Handles DiscardPopup events.
        /// </summary>
        /// <param name="popupButtonId">Discard popup button id.</param>
        private void HandelDiscardPopUPEvents(PopupButtonId popupButtonId)
        {
            if (popupButtonId == PopupButtonId.No)
            {
                if (PrevMsgSettings != null)
                {
                    EmailEnabled = PrevMsgSettings.MessagePreferences.Email;
                    SmsEnabled = PrevMsgSettings.MessagePreferences.Sms;
                    PushEnabled = PrevMsgSettings.MessagePreferences.Push;
                }
            }
        }
       #endregion private functions

        /// <summary>
        /// On BackButtonPress, Property Command Interface Method.
        /// </summary>
        public override void GoBack()
        {
            if (FormDataChanged)
            {
                GenericPopup(PopUpNames.DiscardConfirmationPopUp, null, null, null);
            }
            else
            {
                base.GoBack();
            }
        }

    }
}
