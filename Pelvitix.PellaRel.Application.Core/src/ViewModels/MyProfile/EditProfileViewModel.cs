/*
 * A view model for editing the signed-in user's email, mobile phone and phone country, with
 * dropdown country selection, validation tooltips and border colors. The constructor builds the
 * country list, then loads the stored profile through InitializeAsync, which fixes the baselines
 * that the Email, PhoneNumber and SelectedCountry setters compare against to raise the change
 * flags. Back uses those flags to show a discard popup instead of leaving. Save validates both
 * entries, fetches message preferences to learn whether SMS is preferred, and sends an edit
 * request only if a flag is set. After a successful edit a chain of confirmation popups, and
 * sometimes a device communication status check, runs before navigation.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.UserManagement.Models;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile
{
    public class EditProfileViewModel : ViewModelBase
    {
        #region Fields

        private string phoneNumber;
        private BorderFocusColor isEmailFocused;
        private BorderFocusColor isPhoneFocused;
        private string emailToolTipMessage;
        private bool isEmailToolTipVisible;
        private bool isEmailValid;
        private string phoneNumberToolTipMessage;
        private bool isPhoneNumberToolTipVisible;
        private string selectedCountry;
        /// <summary>
        /// Change flags set by the Email, PhoneNumber and SelectedCountry setters; the back handler
        /// uses them to show the discard popup, and SaveProfileChangesAsync uses them to decide
        /// whether to send a request at all.
        /// </summary>
        private bool isEmailChanged;
        private bool isPhoneNumberChanged;
        private bool isCountryChanged;
        /// <summary>
        /// Country entries from CountryCodeListManager; item 0 is the default when the profile has
        /// no country code, and selectCountry holds their display strings in the same order.
        /// </summary>
        private List<CountryCodeItem>? countryCodeList;
        /// <summary>
        /// Comes from the message preferences response during save; it makes an empty phone an
        /// error in ValidatePhoneNumber and decides whether a phone change counts as updated in
        /// IsPhoneNumberUpdated.
        /// </summary>
        private bool isSmsPreferred;
        /// <summary>
        /// Display strings for the country dropdown, each built by GetCountryName as localized
        /// name, three spaces, then the code.
        /// </summary>
        private List<string> selectCountry;
        private readonly ICareLinkGateways careLinkGateways;
        /// <summary>
        /// Profile passed to InitializeAsync; it is the baseline for Email and PhoneNumber change
        /// detection and supplies the unchanged first and last names sent in the edit request.
        /// </summary>
        private ProfileData? profileData;
        private readonly BorderFocusColor focusedBorderColor;
        private readonly BorderFocusColor unfocusedBorderColor;
        /// <summary>
        /// Only focusedBorderColor and errorBorderColor are assigned in the constructor.
        /// </summary>
        private readonly BorderFocusColor errorBorderColor;

        #endregion

        #region Constructor

        public EditProfileViewModel()
        {
            this.emailToolTipMessage = string.Empty;
            this.phoneNumberToolTipMessage = string.Empty;
            this.selectCountry = new List<string>();
            // The gateway is taken from the locator and used for both the message preferences
            // fetch and the profile edit call.
            ICareLinkGateways careLinkGateways = ViewModelLocator.Resolve<ICareLinkGateways>();
            this.careLinkGateways = careLinkGateways;
            this.focusedBorderColor = BorderFocusColor.Focused;
            this.errorBorderColor = BorderFocusColor.Error;

            // Must run before InitializeAsync, which reads countryCodeList[0] and searches the
            // list in GetCountryValue.
            SetSelectCountryList();
            // InitializeAsync finishes synchronously, returning Task.FromResult, so the profile
            // fields and baselines are set before the constructor returns even though the task is
            // discarded.
            _ = InitializeAsync(v_PellaRelUser.UserAccountState.UserProfile).ConfigureAwait(true);
            // Routes the hardware back button through the same discard check as the back command.
            RegisterBackButton(BackCommand);
        }

        #endregion

        #region Entry Focus Commands

        /// <summary>
        /// Gets the email entry focus command.
        /// </summary>
        /// <returns>The command.</returns>
        public ICommand EntryEmailFocusCommand => new Command(EntryEmailFocusCommandHandler);

        /// <summary>
        /// Gets the email entry un focus command.
        /// </summary>
        /// <returns>The command.</returns>
        public ICommand EntryEmailUnFocusCommand => new Command(EntryEmailUnFocusCommandHandler);

        /// <summary>
        /// Gets the phone entry focus command.
        /// </summary>
        /// <returns>The command.</returns>
        public ICommand EntryPhoneFocusCommand => new Command(EntryPhoneFocusCommandHandler);

        /// <summary>
        /// Gets the phone entry un focus command.
        /// </summary>
        /// <returns>The command.</returns>
        public ICommand EntryPhoneUnFocusCommand => new Command(EntryPhoneUnFocusCommandHandler);

        #endregion

        #region Commands

        /// <summary>
        /// Gets the back command.
        /// </summary>
        /// <returns>The command.</returns>
        public ICommand BackCommand => new Command(BackCommandHandler);

        /// <summary>
        /// Backing field for Email; the setter compares new values to profileData.EmailAddress.
        /// </summary>
        private string email;

        /// <summary>
        /// The save button command.
        /// </summary>
        public IAsyncRelayCommand SaveButtonCommand => new AsyncRelayCommand(SaveButtonCommandHandlerAsync);

        /// <summary>
        /// Bound to taps outside the country popup; see TapCommandHandler.
        /// </summary>
        public ICommand TapCommand => new Command(TapCommandHandler);

        /// <summary>
        /// The command parameter is cast to string in SelectedCountryChanged, so a non-string
        /// parameter throws InvalidCastException.
        /// </summary>
        public ICommand SelectedCountryCommand => new Command<object>(SelectedCountryChanged);

        /// <summary>
        /// Gets the popup selected selected country change.
        /// </summary>
        /// <param name="country">country type.</param>
        private void SelectedCountryPopupChange(string country)
        {
            // Goes through the SelectedCountry setter so the country change flag is updated, then
            // the popup is hidden.
            SelectedCountry = country;
            ShowPopUp = false;
        }

        /// <summary>
        /// Handles the country selected in the dropdown.
        /// </summary>
        /// <param name="country">The selected country.</param>
        private void SelectedCountryChanged(object country)
        {
            SelectedCountryPopupChange((string)country);
        }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether the value is Email Focused.
        /// </summary>
        public BorderFocusColor IsEmailFocused
        {
            get
            {
                return this.isEmailFocused;
            }

            set
            {
                // While the email tooltip is visible every assignment is forced to the error
                // color, so focus and unfocus cannot clear an error border; only hiding the
                // tooltip first, as the Email setter does, lets a normal color through.
                if (this.IsEmailToolTipVisible)
                {
                    this.SetProperty(ref this.isEmailFocused, this.errorBorderColor);
                }
                else if (this.isEmailFocused != value)
                {
                    this.SetProperty(ref this.isEmailFocused, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value is Phone Focused.
        /// </summary>
        public BorderFocusColor IsPhoneFocused
        {
            get
            {
                return this.isPhoneFocused;
            }

            set
            {
                // Same rule as IsEmailFocused: while the phone tooltip is visible any assignment
                // becomes the error color.
                if (this.IsPhoneNumberToolTipVisible)
                {
                    this.SetProperty(ref this.isPhoneFocused, this.errorBorderColor);
                }
                else if (this.isPhoneFocused != value)
                {
                    this.SetProperty(ref this.isPhoneFocused, value);
                }
            }
        }

        /// <summary>
        /// The email.
        /// </summary>
        public string Email
        {
            get
            {
                return this.email;
            }

            set
            {
                if (this.profileData == null || string.Equals(value, this.profileData.EmailAddress, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.isEmailChanged = false;
                }
                else
                {
                    this.isEmailChanged = true;
                }

                this.SetProperty(ref this.email, value);
                // Any edit hides an earlier email error tooltip and message.
                this.IsEmailToolTipVisible = false;
                this.EmailToolTipMessage = string.Empty;
                // The tooltip is already hidden at this point, so the IsEmailFocused guard no
                // longer forces the error color and the border returns to focused.
                if (this.IsEmailFocused == this.errorBorderColor)
                {
                    this.IsEmailFocused = this.focusedBorderColor;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value Selected Country.
        /// </summary>
        public string SelectedCountry
        {
            get
            {
                return this.selectedCountry;
            }

            set
            {
                // Going back to the country captured at load resets the flag; a value that matches
                // neither case leaves the flag as it was.
                if (value == this.initialSelectedCountry)
                {
                    this.isCountryChanged = false;
                }
                else if (this.selectedCountry != value && this.selectedCountry != null)
                {
                    this.isCountryChanged = true;
                }

                this.SetProperty(ref this.selectedCountry, value);
            }
        }

        /// <summary>
        /// The phone number.
        /// </summary>
        public string PhoneNumber
        {
            get
            {
                return this.phoneNumber;
            }

            set
            {
                // Exact string compare with the profile's mobile phone; reads profileData without
                // a null check, so it relies on a profile having been loaded.
                if (value == profileData.MobilePhone)
                {
                    this.isPhoneNumberChanged = false;
                }
                else if (phoneNumber != value && value != null)
                {
                    this.isPhoneNumberChanged = true;
                }

                SetProperty(ref this.phoneNumber, value);
                // As with Email, editing clears the phone error tooltip before the border is reset
                // to focused.
                this.IsPhoneNumberToolTipVisible = false;
                this.PhoneNumberToolTipMessage = string.Empty;
                if (this.IsPhoneFocused == this.errorBorderColor)
                {
                    this.IsPhoneFocused = this.focusedBorderColor;
                }
            }
        }

        /// <summary>
        /// The email tool tip message.
        /// </summary>
        public string EmailToolTipMessage
        {
            get
            {
                return this.emailToolTipMessage;
            }

            set
            {
                this.SetProperty(ref this.emailToolTipMessage, value);
            }
        }

        /// <summary>
        /// The is email tool tip visible.
        /// </summary>
        public bool IsEmailToolTipVisible
        {
            get
            {
                return this.isEmailToolTipVisible;
            }

            set
            {
                SetProperty(ref this.isEmailToolTipVisible, value);
            }
        }

        /// <summary>
        /// The is email valid.
        /// </summary>
        public bool IsEmailValid
        {
            get { return this.isEmailValid; }
            set { this.SetProperty(ref this.isEmailValid, value); }
        }

        /// <summary>
        /// The phone number tool tip message.
        /// </summary>
        public string PhoneNumberToolTipMessage
        {
            get
            {
                return this.phoneNumberToolTipMessage;
            }

            set
            {
                SetProperty(ref this.phoneNumberToolTipMessage, value);
            }
        }

        /// <summary>
        /// The is phone number tool tip visible.
        /// </summary>
        public bool IsPhoneNumberToolTipVisible
        {
            get
            {
                return this.isPhoneNumberToolTipVisible;
            }

            set
            {
                this.SetProperty(ref this.isPhoneNumberToolTipVisible, value);
            }
        }

        /// <summary>
        /// The select country.
        /// </summary>
        public List<string> SelectCountry
        {
            get
            {
                return this.selectCountry;
            }

            set
            {
                this.SetProperty(ref this.selectCountry, value);
            }
        }

        /// <summary>
        /// Initialize async method to be called to initialize view model.
        /// </summary>
        /// <param name="navigationData">The profile data.</param>
        /// <returns>A task object.</returns>
        public override Task InitializeAsync(object navigationData)
        {
            // Email and PhoneNumber are assigned after profileData, so both equal their baselines
            // and both change flags end up false.
            if (navigationData != null)
            {
                // A navigation object that is not a ProfileData throws InvalidCastException here.
                profileData = (ProfileData)navigationData;
                Email = profileData?.EmailAddress;
                PhoneNumber = profileData?.MobilePhone;
            }

            // The first list entry is used when there is no profile or no country code; otherwise
            // the code is looked up, and a code missing from the list throws KeyNotFoundException.
            SelectedCountry = profileData == null || string.IsNullOrEmpty(profileData.MobilePhoneCountryCode) ?
                GetCountryName(countryCodeList[0]) : GetCountryValue(profileData.MobilePhoneCountryCode);
            // Baseline captured after the assignment above; later SelectedCountry sets compare
            // against it to reset isCountryChanged.
            initialSelectedCountry = SelectedCountry;
            return Task.FromResult(true);
        }

        #region Binding

        /// <summary>
        /// The validate email.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        internal bool ValidateEmail()
        {
            // An empty email gets the "valid email" prompt and returns before the IsEmailValid
            // check.
            if (string.IsNullOrEmpty(this.Email))
            {
                this.IsEmailToolTipVisible = true;
                this.EmailToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidEmail);
                this.IsEmailFocused = this.errorBorderColor;
                return this.IsEmailToolTipVisible;
            }

            // IsEmailValid is not computed in this class; its value arrives through its public
            // setter.
            if (!this.IsEmailValid)
            {
                // The tooltip is made visible before the border is set, so the IsEmailFocused
                // guard stores the error color.
                this.IsEmailToolTipVisible = true;
                this.EmailToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.ContactInformation_Email_Error_Invalid);
                this.IsEmailFocused = this.errorBorderColor;
            }
            else
            {
                this.IsEmailToolTipVisible = false;
                this.EmailToolTipMessage = string.Empty;
            }

            return this.IsEmailToolTipVisible;
        }

        /// <summary>
        /// The validate phone number.
        /// </summary>
        /// <returns>The <see cref="bool"/>.</returns>
        internal bool ValidatePhoneNumber()
        {
            this.IsPhoneNumberToolTipVisible = false;
            this.PhoneNumberToolTipMessage = string.Empty;

            // An empty phone is an error only when SMS is preferred or a country other than the
            // first one is selected; for example an empty phone with SMS off and the first country
            // selected falls through to the validator. First throws if the country list is empty.
            if (string.IsNullOrEmpty(this.PhoneNumber) && (this.isSmsPreferred || this.SelectedCountry != this.SelectCountry.First()))
            {
                this.PhoneNumberToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidCountry);
                this.IsPhoneNumberToolTipVisible = true;
                this.IsPhoneFocused = this.errorBorderColor;
                return true;
            }

            // Anything PhoneNumberValidator rejects, or a null country, gets the ten-digit prompt;
            // whether an empty phone passes here depends on that validator.
            this.IsPhoneNumberToolTipVisible = !PhoneNumberValidator.Validate(this.PhoneNumber) || this.SelectedCountry == null;

            if (this.IsPhoneNumberToolTipVisible)
            {
                this.PhoneNumberToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidTenDigitNumber);
                this.IsPhoneFocused = this.errorBorderColor;
            }
            else
            {
                this.PhoneNumberToolTipMessage = string.Empty;
            }

            return this.IsPhoneNumberToolTipVisible;
        }
        #endregion

        #region Button Click Handlers

        /// <summary>
        /// The back command handler.
        /// </summary>
        private void BackCommandHandler()
        {
            CheckChangesAndNavigateToMyProfilePage();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Verify the changes and display the popup for confirmation.
        /// </summary>
        private void CheckChangesAndNavigateToMyProfilePage()
        {
            // With any unsaved change the discard popup is shown and the method returns without
            // navigating.
            if (this.isEmailChanged || this.isPhoneNumberChanged || this.isCountryChanged)
            {
                PopUpName = PopUpNames.DiscardConfirmationPopUp;
                v_PopUpService.GeneratePopUp(PopUpName);
                return;
            }

            this.NavigateToMyProfilePage();
        }

        /// <summary>
        /// The save button command handler async.
        /// </summary>
        /// <returns>The <see cref="Task"/>.</returns>
        private async Task SaveButtonCommandHandlerAsync()
        {
            // Both validators run, with no short-circuit, so email and phone tooltips can appear
            // together; each is negated because the validators return true on error.
            bool isEmailValid = !this.ValidateEmail();
            bool isPhoneValid = !this.ValidatePhoneNumber();
            bool canMakeEditUserProfileCall = isEmailValid && isPhoneValid;
            if (canMakeEditUserProfileCall)
            {
                await this.InvokeMessagePreferences();
            }
        }

        /// <summary>
        /// The navigate to my profile page.
        /// </summary>
        private void NavigateToMyProfilePage()
        {
            // The page is popped on the main thread; the returned task is discarded.
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                _ = v_NavigationService.RemoveFromStackAsync();
            });
        }

        /// <summary>
        /// Reset the Busy indicator.
        /// </summary>
        /// <param name="task">The completed task.</param>
        private void ResetIsBusy(Task task)
        {
            this.IsBusy = false;
        }

        #region Methods
        /// <summary>
        /// The invoke the service request.
        /// </summary>
        /// <returns>A <see cref="Task"/>.</returns>
        private async Task InvokeMessagePreferences()
        {
            // Busy is set here and cleared later on each path: the no-change return, the edit
            // result handling, or ResetIsBusy after a failure.
            this.IsBusy = true;
            ApiResult<UserMessageSettings> result = await this.careLinkGateways.GetMessagePreferences(
                (CareLinkIdentity)this.v_ApplicationService.GetProviderIdentity(this.v_ApplicationService.DeviceCommunicationId));

            // The edit only starts after a successful preferences fetch, since isSmsPreferred
            // decides which confirmation popups follow. ValidatePhoneNumber runs before this call,
            // so it sees the value from an earlier save attempt, false on the first.
            if (result.HttpStatusCode == HttpStatusCode.OK && result.ResultData != null)
            {
                this.isSmsPreferred = result.ResultData.MessagePreferences.Sms;
                await this.SaveProfileChangesAsync();
            }
            else
            {
                // Any non-OK status or empty payload goes to the shared failure handler, and busy
                // is cleared after it finishes.
                await this.HandleAPICallFailure(result).ContinueWith(this.ResetIsBusy);
            }
        }

        /// <summary>
        /// Sends the changed profile, or navigates back when nothing changed.
        /// </summary>
        /// <returns>A <see cref="Task"/>.</returns>
        private async Task SaveProfileChangesAsync()
        {
            // Rechecks the change flags; with nothing changed, busy is cleared on the main thread
            // and the page closes without a request.
            if (this.isEmailChanged || this.isPhoneNumberChanged || this.isCountryChanged)
            {
                // An empty phone is sent as null, and the first list entry's name maps to a null
                // country code; otherwise the code is split from the selected display string.
                await this.EditUserProfile(new EditProfileRequest
                {
                    Email = this.Email,
                    MobilePhone = string.IsNullOrEmpty(this.PhoneNumber) ? null : this.PhoneNumber,
                    MobilePhoneCountryCode = this.SelectedCountry == this.countryCodeList[0].name ? null : this.GetCountryCodeValue(),
                    FirstName = this.profileData.FirstName,
                    LastName = this.profileData.LastName,
                });
            }
            else
            {
                this.v_CrossPlatformService.InvokeOnMainThread(() => { this.IsBusy = false; });
                this.NavigateToMyProfilePage();
            }
        }

        /// <summary>
        /// Shows the email and text sent confirmations.
        /// </summary>
        private void PrepareGenericSuccessMessage()
        {
            // Starts the longest chain, for an email and an SMS-preferred phone change: email sent
            // popup, then text sent popup, then the waiting popup and status check.
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                v_PopUpService.ClosePopUp();
                this.PopUpName = PopUpNames.MessagePreferencesEmailSentConfirmationPopUp;
                v_PopUpService.GeneratePopUp(this.PopUpName, null, this.GenericEmailSentConfirmation_Result);
            });
        }

        /// <summary>
        /// The email sent confirmation result, followed by the text sent confirmation.
        /// </summary>
        /// <param name="result">The result<see cref="PopupButtonId"/>.</param>
        private void GenericEmailSentConfirmation_Result(PopupButtonId result)
        {
            // Runs whichever button closed the email popup; the result is ignored.
            this.ShowTextSentConfirmation();
        }

        /// <summary>
        /// Shows the text sent confirmation.
        /// </summary>
        private void ShowTextSentConfirmation()
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                this.PopUpName = PopUpNames.MessagePreferencesTextSentConfirmationPopUp;
                v_PopUpService.GeneratePopUp(this.PopUpName, null, this.SentConfirmation_Result);
            });
        }

        /// <summary>
        /// Shows the email sent confirmation.
        /// </summary>
        private void PrepareSuccessMessageForEmail()
        {
            // Email-only chain: email sent popup, then the waiting popup and status check.
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                v_PopUpService.ClosePopUp();
                this.PopUpName = PopUpNames.MessagePreferencesEmailSentConfirmationPopUp;
                v_PopUpService.GeneratePopUp(this.PopUpName, null, this.SentConfirmation_Result);
            });
        }

        /// <summary>
        /// Shows the text sent confirmation for a changed phone number.
        /// </summary>
        private void PrepareSuccessMessageForPhoneNumber()
        {
            // Phone-only chain: text sent popup, then straight back to the profile page with no
            // status check.
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                v_PopUpService.ClosePopUp();
                this.PopUpName = PopUpNames.MessagePreferencesTextSentConfirmationPopUp;
                v_PopUpService.GeneratePopUp(this.PopUpName, null, this.PhoneNumberSentConfirmation_Result);
            });
        }

        /// <summary>
        /// The sent confirmation result, followed by the device communication status check.
        /// </summary>
        /// <param name="result">The result<see cref="PopupButtonId"/>.</param>
        private void SentConfirmation_Result(PopupButtonId result)
        {
            this.ShowWaitingPopUpAndCheckStatus();
        }

        /// <summary>
        /// The phone number sent confirmation result.
        /// </summary>
        /// <param name="result">The result<see cref="PopupButtonId"/>.</param>
        private void PhoneNumberSentConfirmation_Result(PopupButtonId result)
        {
            this.NavigateToMyProfilePage();
        }

        /// <summary>
        /// Shows the waiting pop up and starts the device communication status check.
        /// </summary>
        private void ShowWaitingPopUpAndCheckStatus()
        {
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                // The waiting popup is shown before the check starts;
                // PerformDeviceCommunicationStatusCheck closes it by name when the check
                // completes.
                v_PopUpService.GeneratePopUp(PopUpNames.SignInWaitingPopUp);
                _ = this.PerformDeviceCommunicationStatusCheck().ConfigureAwait(true);
            });
        }

        /// <summary>
        /// The perform user profile update.
        /// </summary>
        /// <param name="updatedProfile">The updated profile.</param>
        /// <returns>The <see cref="Task"/>.</returns>
        private async Task EditUserProfile(EditProfileRequest updatedProfile)
        {
            var providerId = this.v_ApplicationService.GetProviderIdentity(this.v_ApplicationService.DeviceCommunicationId);

            var result = await this.careLinkGateways.EditUserProfile(
                (CareLinkIdentity)providerId,
                updatedProfile);

            // Only OK counts as success; any other status goes to HandleEditProfileAPIErrorResult.
            if (result.HttpStatusCode == HttpStatusCode.OK)
            {
                // The shared user profile is updated from the request values, so a cleared phone
                // or default country is stored as null, and it is then persisted through
                // UpdateUserProfile.
                this.v_PellaRelUser.UserAccountState.UserProfile.EmailAddress = this.Email;
                this.v_PellaRelUser.UserAccountState.UserProfile.MobilePhone = updatedProfile.MobilePhone;
                this.v_PellaRelUser.UserAccountState.UserProfile.MobilePhoneCountryCode = updatedProfile.MobilePhoneCountryCode;
                await this.v_PellaRelUser.UserAccountState.UpdateUserProfile(this.v_PellaRelUser.UserAccountState.UserProfile);
                this.IsBusy = false;
                // The popup chain follows the updated flags. Example: email changed and phone
                // changed with SMS not preferred gives email updated true and phone updated false,
                // so only the email confirmation is shown. When neither counts, for instance a
                // country-only change, the open popup is closed and the page closes.
                if (this.IsEmailUpdated() && this.IsPhoneNumberUpdated())
                {
                    this.PrepareGenericSuccessMessage();
                }
                else if (this.IsEmailUpdated() && !this.IsPhoneNumberUpdated())
                {
                    this.PrepareSuccessMessageForEmail();
                }
                else if (this.IsPhoneNumberUpdated() && !this.IsEmailUpdated())
                {
                    this.PrepareSuccessMessageForPhoneNumber();
                }
                else
                {
                    this.v_CrossPlatformService.InvokeOnMainThread(() =>
                    {
                        this.v_PopUpService.ClosePopUp();
                        this.NavigateToMyProfilePage();
                    });
                }
            }
            else
            {
                this.HandleEditProfileAPIErrorResult(result);
            }
        }

        /// <summary>
        /// check the email is updated or not.
        /// </summary>
        /// <returns>is updated email.</returns>
        internal bool IsEmailUpdated()
        {
            // Mirrors isEmailChanged, which the Email setter keeps.
            return this.isEmailChanged;
        }

        /// <summary>
        /// check the phone number is updated or not.
        /// </summary>
        /// <returns>is updated phone number.</returns>
        private bool IsPhoneNumberUpdated()
        {
            // A phone change counts only when the user prefers SMS; otherwise it is saved without
            // a text confirmation.
            if (this.isPhoneNumberChanged)
            {
                return this.isSmsPreferred;
            }

            return false;
        }

        /// <summary>
        /// The perform device communication status check.
        /// </summary>
        /// <returns>A <see cref="Task"/> representing the asynchronous operation.</returns>
        private async Task PerformDeviceCommunicationStatusCheck()
        {
            // Runs after the sent confirmation popups: after the user status check the waiting
            // popup is closed, then navigation depends on whether the account name is confirmed.
            var providerId = (CareLinkIdentity)this.v_ApplicationService.GetProviderIdentity(this.v_ApplicationService.DeviceCommunicationId);
            await this.v_PellaRelUser.PerformDeviceCommunicationStatusCheck(providerId);
            this.v_CrossPlatformService.InvokeOnMainThread(() => this.v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp));

            // Confirmed accounts return to the profile page; unconfirmed ones go to
            // RegisteredCheckEmailViewModel.
            if (this.v_PellaRelUser.UserAccountState.IsUserAccountNameConfirmed)
            {
                this.v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    this.NavigateToMyProfilePage();
                });
            }
            else
            {
                this.v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    _ = this.v_NavigationService.NavigateToAsync<RegisteredCheckEmailViewModel>(null, false, true);
                });
            }
        }

        /// <summary>
        /// The method to handle the edit profile api failure callback.
        /// </summary>
        /// <param name="result">The error callback object.</param>
        private void HandleEditProfileAPIErrorResult(BasicApiResult result)
        {
            // All error handling runs inside a main-thread callback, so this method returns before
            // the popup is closed or tooltips change.
            this.v_CrossPlatformService.InvokeOnMainThread(async () =>
            {
                this.v_PopUpService.ClosePopUp();

                // Only a 400 with an error code is mapped to field tooltips; any other status, or
                // an unlisted code, goes to the shared failure handler.
                if (result.HttpStatusCode == HttpStatusCode.BadRequest && result.ErrorCode != null)
                {
                    switch (result.ErrorCode)
                    {
                        // In each mapped case the tooltip becomes visible before the border is
                        // set, so the focus setter stores the error color.
                        case (int)EditProfileErrorCode.InvalidEmailFormat:
                            {
                                this.EmailToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidEmail);
                                this.IsEmailToolTipVisible = true;
                                this.IsEmailFocused = this.errorBorderColor;
                                break;
                            }

                        case (int)EditProfileErrorCode.InvalidPhoneNumberFormat:
                            {
                                this.PhoneNumberToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidPhoneNumber);
                                this.IsPhoneNumberToolTipVisible = true;
                                this.IsPhoneFocused = this.errorBorderColor;
                                break;
                            }

                        case (int)EditProfileErrorCode.InvalidPhoneNumberLength:
                            {
                                this.PhoneNumberToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidTenDigitNumber);
                                this.IsPhoneNumberToolTipVisible = true;
                                this.IsPhoneFocused = this.errorBorderColor;
                                break;
                            }

                        case (int)EditProfileErrorCode.InvalidCountryCodeFormat:
                            {
                                this.PhoneNumberToolTipMessage = TranslateExtensionForViewModel.Localize(TranslationConstants.UserPrompt_Error_ValidCountry);
                                this.IsPhoneNumberToolTipVisible = true;
                                this.IsPhoneFocused = this.errorBorderColor;
                                break;
                            }

                        default:
                            {
                                await this.HandleAPICallFailure(result);
                                break;
                            }
                    }
                }
                else
                {
                    await this.HandleAPICallFailure(result);
                }

                // Busy is cleared after every branch, including the shared failure handler.
                this.IsBusy = false;
            });
        }
        #endregion

        #region set initial slect country list

        /// <summary>
        /// Set select Country List.
        /// </summary>
        private void SetSelectCountryList()
        {
            // Fills selectCountry in list order; a null or empty list leaves it empty, which later
            // makes SelectCountry.First in ValidatePhoneNumber throw.
            this.countryCodeList = CountryCodeListManager.GetCountryList();

            if (countryCodeList is not null && countryCodeList.Any())
            {
                foreach (var countryCodeItem in countryCodeList)
                {
                    this.selectCountry.Add(GetCountryName(countryCodeItem));
                }
            }

            this.SelectCountry = selectCountry;
        }
        #endregion

        #region Get Value for Country Dropdown
        /// <summary>
        /// Get the country value.
        /// </summary>
        /// <param name="countryCode">The country code value.</param>
        /// <returns>Country value.</returns>
        /// <exception cref="KeyNotFoundException">Country code ex.</exception>
        private string GetCountryValue(string countryCode)
        {
            // Linear search by exact code; the first matching entry wins, and no match throws
            // KeyNotFoundException.
            foreach (CountryCodeItem item in countryCodeList)
            {
                if (item.code == countryCode)
                {
                    return GetCountryName(item);
                }
            }

            throw new KeyNotFoundException("Country code not found: " + countryCode);
        }

        /// <summary>
        /// Get country code value.
        /// </summary>
        /// <returns>Country code value.</returns>
        private string GetCountryCodeValue()
        {
            // Reverses GetCountryName: the display string "name   code" is split on the
            // three-space separator and the last piece, the code, is returned.
            return this.SelectedCountry.Split(new[] { "   " }, StringSplitOptions.None).Last();
        }

        /// <summary>
        /// Get the country based on the country code.
        /// </summary>
        /// <param name="e">country code item.</param>
        /// <returns>country name.</returns>
        private string GetCountryName(CountryCodeItem e)
        {
            // The trimmed name is the localization key; the code is appended after three spaces,
            // the separator that GetCountryCodeValue splits on.
            return TranslateExtensionForViewModel.Localize(e.name.Trim()) + "   " + e.code;
        }
        #endregion

        #endregion

        #region popup to select country code from dropdown

        private bool showPopUp;
        /// <summary>
        /// Set once in InitializeAsync and compared against by the SelectedCountry setter.
        /// </summary>
        private string? initialSelectedCountry;

        /// <summary>
        /// Gets or sets a value indicating whether show the popup.
        /// </summary>
        public bool ShowPopUp
        {
            get
            {
                return this.showPopUp;
            }

            set
            {
                this.SetProperty(ref this.showPopUp, value);
            }
        }
        /// <summary>
        /// Tapping outside closes the country popup when it is open and does nothing otherwise.
        /// </summary>
        private void TapCommandHandler()
        {
            if (ShowPopUp)
            {
                ShowPopUp = false;
            }
        }
        #endregion

        #region Specific methods to handle tooltip message (focus and unfocus)

        private const string CountrySeparator = "   ";

        /// <summary>
        /// The entry email focus command handler.
        /// </summary>
        private void EntryEmailFocusCommandHandler()
        {
            HandleFocus(1);
        }

        /// <summary>
        /// The entry email un focus command handler.
        /// </summary>
        private void EntryEmailUnFocusCommandHandler()
        {
            HandleUnfocus(1);
        }

        /// <summary>
        /// The entry phone focus command handler.
        /// </summary>
        private void EntryPhoneFocusCommandHandler()
        {
            HandleFocus(2);
        }

        /// <summary>
        /// The entry phone un focus command handler.
        /// </summary>
        private void EntryPhoneUnFocusCommandHandler()
        {
            HandleUnfocus(2);
        }

        /// <summary>
        /// The handle focus.
        /// </summary>
        /// <param name="entryType">The entry type<see cref="int"/>.</param>
        private void HandleFocus(int entryType)
        {
            // Entry type 1 is email and any other value is phone, matching the focus handlers.
            if (entryType == 1)
            {
                if (!this.IsEmailToolTipVisible)
                {
                    IsEmailToolTipVisible = false;
                    this.EmailToolTipMessage = string.Empty;
                }

                // If an error tooltip is still visible, the IsEmailFocused guard turns this into
                // the error color.
                this.IsEmailFocused = this.focusedBorderColor;
            }
            else
            {
                if (!this.IsPhoneNumberToolTipVisible)
                {
                    this.IsPhoneNumberToolTipVisible = false;
                    this.PhoneNumberToolTipMessage = string.Empty;
                }

                // Same guard for phone: a visible phone tooltip keeps the error border.
                this.IsPhoneFocused = this.focusedBorderColor;
            }
        }

        /// <summary>
        /// The handle unfocus.
        /// </summary>
        /// <param name="entryType">The entry type<see cref="int"/>.</param>
        private void HandleUnfocus(int entryType)
        {
            if (entryType == 1)
            {
                // The focus setter's guard also applies here, so an entry with an error keeps its
                // error border after losing focus.
                this.IsEmailFocused = this.unfocusedBorderColor;
            }
            else
            {
                this.IsPhoneFocused = this.unfocusedBorderColor;
            }
        }
        #endregion
    }
}
