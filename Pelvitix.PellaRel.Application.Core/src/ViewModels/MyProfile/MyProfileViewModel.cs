using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Infrastructure.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using System.Net;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile
{
    /// <summary>
    /// MyProfileViewModel class responsible for handling user interaction .
    /// </summary>
    public class MyProfileViewModel : ViewModelBase
    {
        private string patientname;
        private string patientemail;
        private string patientphonenumber;
        private PopUpNames popupNamesError = PopUpNames.None;

        //Below field is being used to call the service only once when the page is loaded.
        private bool shouldCallGetProfileAPI = true;
        private bool _isErrorPopupDisplayed = false;

        private readonly ICommand editProfileCommand;
        private readonly ICommand messagePreferenceCommand;
        private readonly ICommand deleteAccountCommand;
        private readonly IAsyncRelayCommand performDeleteAccountServiceCallCommand;
        private static ICareLinkGateways careLinkGateways;

        /// <summary>
        /// Command to handle navigation for Edit Profile
        /// </summary>
        public ICommand EditProfileCommand => editProfileCommand;

        /// <summary>
        /// Command to handle navigation for Message preference
        /// </summary>
        public ICommand MessagePreferenceCommand => messagePreferenceCommand;

        /// <summary>
        /// Command to handle navigation for Deleting the Account
        /// </summary>
        public ICommand DeleteAccountCommand => deleteAccountCommand;

        /// <summary>
        /// Command to perform the Delete Account service call
        /// </summary>
        public IAsyncRelayCommand PerformDeleteAccountServiceCallCommand => performDeleteAccountServiceCallCommand;

        /// <summary>
        /// Property to display Full name of the patient
        /// </summary>
        public string PatientName
        {
            get => patientname;
            set => SetProperty(ref patientname, value, nameof(PatientName));
        }

        /// <summary>
        /// Property to display email of the patient
        /// </summary>
        public string PatientEmail
        {
            get => patientemail;
            set => SetProperty(ref patientemail, value, nameof(PatientEmail));
        }

        /// <summary>
        /// Property to display phone number of the patient
        /// </summary>
        public string PatientPhoneNumber
        {
            get => patientphonenumber;
            set => SetProperty(ref patientphonenumber, value, nameof(PatientPhoneNumber));
        }

        /// <summary>
        /// Constructor of MyProfileViewModel.
        /// </summary>
        public MyProfileViewModel()
        {
            editProfileCommand = new Command(async () => await OnNavigateToEditProfileCommand());
            messagePreferenceCommand = new Command(OnNavigateToMessagePreferencesCommand);
            deleteAccountCommand = new Command(async () => await HandleDeleteAccountCommand());
            performDeleteAccountServiceCallCommand = new AsyncRelayCommand(PerformDeleteAccountServiceCall);
        }

        /// <summary>
        /// Calls when page is created.
        /// </summary>
        /// <param name="sender">Sender of the request.</param>
        /// <param name="e">EventArgs.</param>
        public override async void OnPageAppearing(object sender, EventArgs e)
        {
            if (shouldCallGetProfileAPI)
            {
                IsBusy = true;
                await ValidatedGetProfile();
            }
            shouldCallGetProfileAPI = false;
        }

        /// <summary>
        ///  Method to navigate to Change Profile page
        /// </summary>
        private async Task OnNavigateToEditProfileCommand()
        {
            shouldCallGetProfileAPI = true;
            await v_NavigationService.NavigateToAsync<EditProfileViewModel>();
        }
        /// <summary>
        /// Method to navigate to Message Preferences page
        /// </summary>
        private void OnNavigateToMessagePreferencesCommand()
        {
            shouldCallGetProfileAPI = true;
            v_NavigationService.NavigateToAsync<MessagePreferencesViewModel>();
        }

        /// <summary>
        /// Method to navigate to Acknowledge Account Deletion PageSheet Page
        /// </summary>
        private async Task HandleDeleteAccountCommand()
        {
            if (v_PlatformService.HasNetworkAccess())
            {
                if (!_isErrorPopupDisplayed)
                {
                    _isErrorPopupDisplayed = true;
                    await v_NavigationService.NavigateToModalAsync<AcknowledgeAccountDeletionPageSheetViewModel>(callBackAction: OnYesButtonSelection);
                    PellaRelAnalytics.TrackEvent(Constants.PreAuthAccountDeletionKey, new Dictionary<string, object> { { Constants.AccountDeletionStatusKey, Constants.AccountDeletionRequiredStatus } });
                    _isErrorPopupDisplayed = false;
                }
            }
            else
            {
                //This popup appears when user has no internet
                v_PopUpService.GeneratePopUp(PopUpNames.NetworkConnectivityPopUp);
            }
        }
        /// <summary>
        /// Method to call onButtonResult action
        /// </summary>
        internal async void OnYesButtonSelection(PopupButtonId obj)
        {
            switch (obj)
            {
                case PopupButtonId.Yes:
                    if (v_PlatformService.HasNetworkAccess())
                    {
                        await v_NavigationService.CloseModalAsync();
                        await PerformDeleteAccountServiceCall();
                    }
                    else
                    {
                        //Network Issue Failed response
                        PellaRelAnalytics.TrackEvent(Constants.PreAuthAccountDeletionKey, new Dictionary<string, object> { { Constants.AccountDeletionFailureReasonKey, Constants.NoNetworkAvailableKey } });
                        await v_NavigationService.CloseModalAsync();
                        await v_NavigationService.NavigateToModalAsync<AccountDeletionFailedPageSheetViewModel>();
                    }
                    break;

                case PopupButtonId.No:
                    await v_NavigationService.CloseModalAsync();
                    //Cancel Delete Account button action
                    PellaRelAnalytics.TrackEvent(Constants.PreAuthAccountDeletionKey, new Dictionary<string, object> { { Constants.AccountDeletionStatusKey, Constants.AccountDeletionCancelStatus } });
                    break;
            }
        }

        /// <summary>
        /// Method to perform the Delete Account service call.
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task PerformDeleteAccountServiceCall()
        {
            v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);
            var getProfileResponse = await GetCareLinkGateways().DeleteAccountResponse((CareLinkIdentity)v_ApplicationService.GetProviderIdentity(v_ApplicationService.DeviceCommunicationId));
            ViewModelLocator.Resolve<ICrossPlatformService>().InvokeOnMainThread(() =>
            {
                v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp);
                if (getProfileResponse?.Status == ApiCallStatus.Success
                    && getProfileResponse.HttpStatusCode is HttpStatusCode.OK or HttpStatusCode.NoContent)
                {
                    //Delete account successfully
                    v_NavigationService.NavigateToModalAsync<AccountSuccessfullyDeletedPageSheetViewModel>();
                    //Response Success
                    PellaRelAnalytics.TrackEvent(Constants.PreAuthAccountDeletionKey, new Dictionary<string, object>
                    {
                        { Constants.AccountDeletionResponseStatusKey, getProfileResponse.Status.ToString() }
                    });
                    HandleApplicationLogoutEvent(ApplicationEvents.AccountDeletion);
                }
                else
                {
                    //Failed delete account
                    v_NavigationService.NavigateToModalAsync<AccountDeletionFailedPageSheetViewModel>();
                    //Response Failed
                    PellaRelAnalytics.TrackEvent(Constants.PreAuthAccountDeletionKey, new Dictionary<string, object>
                    {
                        { Constants.AccountDeletionFailureReasonKey, getProfileResponse?.ErrorMessage }
                    });
                }
            });
        }

        /// <summary>
        /// Validate profile data before loading Home
        /// </summary>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public async Task ValidatedGetProfile()
        {
            ApiResult<UserProfile> getProfileResponse = null;
            getProfileResponse = await GetCareLinkGateways().GetProfile((CareLinkIdentity)v_ApplicationService.GetProviderIdentity(v_ApplicationService.DeviceCommunicationId));
            if (getProfileResponse?.Status == ApiCallStatus.Success)
            {
                v_PellaRelUser.UserAccountState.UpdateProfileInformation(getProfileResponse.ResultData);
                SetProfileData(v_PellaRelUser.UserAccountState.UserProfile);

                //Patient ID will get from here and will update the same in to userAccountState
                await v_PellaRelUser.UserAccountState.UpdatePatientID(getProfileResponse.ResultData.PatientId);
                await v_PellaRelUser.UserAccountState.UpdateMessageBoxID(getProfileResponse.ResultData.MessageBoxId);
                await v_PellaRelUser.UserAccountState.UpdateTenantID(getProfileResponse.ResultData.TenantId);
            }
            else
            {
                popupNamesError = v_ApplicationService.HandleGenericError(getProfileResponse);
            }
            IsBusy = false;
        }

        /// <summary>
        /// Validate profile data before loading Home
        /// </summary>
        /// <param name="a">integer parameter</param>
        /// <returns>A task that represents the asynchronous operation.</returns>
        public Task ValidatedGetProfile(int a)
        {
            return ValidatedGetProfile();
        }

        /// <summary>
        /// Sets the displayed name, email and formatted phone number from the profile
        /// </summary>
        /// <param name="profileData">Instance of <see cref="ProfileData"/></param>
        private void SetProfileData(ProfileData profileData)
        {
            PatientName = profileData.FullName;
            PatientPhoneNumber = GetFormatedUserPhoneNumberString(profileData.MobilePhoneCountryCode, profileData.MobilePhone);
            PatientEmail = profileData.EmailAddress;
        }
        /// <summary>
        /// Convert Phone Number from string
        /// </summary>
        /// <param name="countryCode">country code</param>
        /// <param name="phoneNumber">mobile phone number</param>
        /// <returns>string</returns>
        public string GetFormatedUserPhoneNumberString(string countryCode, string phoneNumber)
        {
            string mobileNumber = string.Format(Constants.PhoneNumberFormat, countryCode, phoneNumber).Trim();
            return string.IsNullOrEmpty(phoneNumber) ? TranslateExtensionForViewModel.Localize("Common_None")
                                                       : mobileNumber;
        }

        /// <summary>
        /// Set the Care link instance value
        /// </summary>
        /// <param name="careLinkGateways"><see cref="ICareLinkGateways"/></param>
        public static void SetCareLinkGateways(ICareLinkGateways careLinkGateways)
        {
            MyProfileViewModel.careLinkGateways = careLinkGateways;
        }

        /// <summary>
        /// Getter method for PopupNamesError
        /// </summary>
        /// <returns><see cref="PopUpNames"/></returns>
        public PopUpNames GetPopupNamesSelectedWithError()
        {
            return popupNamesError;
        }
        /// <summary>
        /// Returns ICareLinkGateways
        /// </summary>
        /// <returns><see cref="ICareLinkGateways"/></returns>
        static ICareLinkGateways GetCareLinkGateways()
        {
            return careLinkGateways ??= ViewModelLocator.Resolve<ICareLinkGateways>();
        }
    }
}
