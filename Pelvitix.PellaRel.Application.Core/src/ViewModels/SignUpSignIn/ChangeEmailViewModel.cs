/*
 * Lets a signed-in user replace the email address on their account. On each appearance it fetches
 * the user's profile through the CareLink gateway, closes the waiting popup and puts the current
 * address in the entry. Every edit of the entry clears error styling and recomputes a submit flag,
 * which CanSubmit reads and which is pushed to the command on the main thread. Submitting either
 * marks the entry as an error or sends a profile edit that keeps the stored names and phone and
 * changes only the email. On success the local profile is updated and the app navigates to the
 * check-your-email screen; other outcomes show a popup or go to shared failure handling.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    public class ChangeEmailViewModel : ViewModelBase
    {
        /// <summary>
        /// Compared with the ErrorCode of a non-OK edit response; a match shows the
        /// email-already-in-use popup instead of the generic failure handling.
        /// </summary>
        private const int EmailAlreadyInUseErrorCode = 6;

        private readonly ICareLinkGateways _careLinkGateway;
        private bool isSubmitEnabled;
        private string email;
        private BorderFocusColor isEmailFocused;
        private bool isSubmitButtonFocused;
        private bool isToolTipVisible;
        private bool isEmailValid;
        private bool isPageApperaing;

        private ProfileData userInfo;

        private readonly BorderFocusColor IsSelectedEntry;
        private readonly BorderFocusColor IsUnSelectEntry;
        private readonly BorderFocusColor IsErrorEntry;
        private ICommand entryEmailFocusCommand;
        private ICommand entryEmailUnFocusCommand;

        public ChangeEmailViewModel()
        {
            this.email = string.Empty;
            this.IsSelectedEntry = BorderFocusColor.Focused;
            this.IsErrorEntry = BorderFocusColor.Error;
            // CanSubmit returns isSubmitEnabled, which starts false, so the command stays disabled
            // until ValidateSubmitButton turns it on.
            SubmitCommand = new AsyncRelayCommand(SubmitAsync, CanSubmit);
            this.isPageApperaing = false;
            _careLinkGateway = ViewModelLocator.Resolve<ICareLinkGateways>();
            this.IsSubmitButtonFocused = false;
            this.IsToolTipVisible = false;
            this.EntryEmailFocusCommand = new Command(OnEmailFocused);
            this.EntryEmailUnFocusCommand = new Command(OnEmailUnfocused);
            this.LoadMenu(MenuContexts.ManageAccountChange);
        }

        /// <summary>
        /// The waiting popup is shown only before the first profile load finishes, because
        /// OnPageAppeared sets isPageApperaing once that load has returned.
        /// </summary>
        public override void OnPageAppearing(object sender, System.EventArgs e)
        {
            if (this.isPageApperaing)
            {
                return;
            }

            GeneratePopOnMainThread(PopUpNames.SignInWaitingPopUp);
        }

        public override async void OnPageAppeared()
        {
            base.OnPageAppeared();
            // The profile is looked up with the provider identity for the device communication id,
            // cast to the CareLink identity type the gateway expects.
            ApiResult<UserProfile> profileResult = await _careLinkGateway.GetProfile((CareLinkIdentity)v_ApplicationService.GetProviderIdentity(v_ApplicationService.DeviceCommunicationId));
            isPageApperaing = true;
            v_CrossPlatformService.InvokeOnMainThread(v_PopUpService.ClosePopUp);
            if (profileResult.Status == ApiCallStatus.Success)
            {
                this.userInfo = profileResult.ResultData.ProfileData;
                // Assigning through EmailText, not the field, runs the setter's checks. A loaded
                // non-empty address enables submit only if the entry is already in the Focused
                // state.
                EmailText = userInfo.EmailAddress;
            }
            else
            {
                // userInfo stays unset on failure, so a later submit builds no edit request.
                await this.HandleAPICallFailure(profileResult).ConfigureAwait(false);
            }
        }

        public bool IsToolTipVisible
        {
            get
            {
                return isToolTipVisible;
            }

            set
            {
                this.SetProperty(ref isToolTipVisible, value);
            }
        }

        public bool IsEmailValid
        {
            get
            {
                return isEmailValid;
            }
            set
            {
                this.SetProperty(ref isEmailValid, value);
            }
        }

        public BorderFocusColor IsEmailFocused
        {
            get
            {
                return isEmailFocused;
            }

            set
            {
                this.SetProperty(ref this.isEmailFocused, value);
            }
        }

        public string EmailText
        {
            get
            {
                return email;
            }

            // For example, after a rejected submit the entry shows Error with the tooltip visible.
            // Typing one character hides the tooltip, sets the border back to Focused and, since
            // the length is greater than 0, enables submit.
            set
            {
                this.SetProperty(ref email, value);
                this.IsToolTipVisible = false;
                if (this.IsEmailFocused == IsErrorEntry)
                {
                    this.IsEmailFocused = IsSelectedEntry;
                }

                this.ValidateSubmitButton(email.Length > 0 && !this.IsToolTipVisible && this.IsEmailFocused == IsSelectedEntry);
            }
        }
        public bool IsSubmitButtonFocused
        {
            get
            {
                return this.isSubmitButtonFocused;
            }

            set
            {
                this.SetProperty(ref isSubmitButtonFocused, value);
            }
        }

        public ICommand EntryEmailFocusCommand
        {
            get
            {
                return entryEmailFocusCommand;
            }

            set
            {
                this.entryEmailFocusCommand = value;
            }
        }

        public ICommand EntryEmailUnFocusCommand
        {
            get
            {
                return entryEmailUnFocusCommand;
            }

            set
            {
                this.entryEmailUnFocusCommand = value;
            }
        }

        public IAsyncRelayCommand SubmitCommand { get; private set; }

        /// <summary>
        /// While the tooltip is visible, focus changes leave the border alone, so the Error styling
        /// stays until the text is edited.
        /// </summary>
        private void OnEmailUnfocused()
        {
            if (this.IsToolTipVisible)
            {
                return;
            }

            IsEmailFocused = IsUnSelectEntry;
        }

        private void OnEmailFocused()
        {
            if (this.IsToolTipVisible)
            {
                return;
            }

            IsEmailFocused = IsSelectedEntry;
        }

        /// <summary>
        /// Stores the flag that CanSubmit returns and raises CanExecuteChanged on the main thread
        /// so bound controls re-query it. The same value is mirrored to IsSubmitButtonFocused.
        /// </summary>
        private void ValidateSubmitButton(bool isEnabled)
        {
            this.isSubmitEnabled = isEnabled;
            v_CrossPlatformService.InvokeOnMainThread(RaiseSubmitCanExecuteChanged);
            this.IsSubmitButtonFocused = isSubmitEnabled;
        }

        private async Task SubmitAsync()
        {
            // The tooltip appears only for non-empty text whose IsEmailValid is false. An empty
            // entry passes this check and goes on to the request.
            this.IsToolTipVisible = !string.IsNullOrEmpty(EmailText) && !this.IsEmailValid;
            if (this.IsToolTipVisible)
            {
                this.IsEmailFocused = this.IsErrorEntry;
                this.ValidateSubmitButton(false);
                return;
            }

            // Passes the profile captured in OnPageAppeared. It is null if that fetch failed, and
            // EditEmailAsync then does nothing.
            await this.ChangeEmailRequest(this.userInfo).ConfigureAwait(false);
        }

        public async Task ChangeEmailRequest(ProfileData userInfo)
        {
            // Repeats the check from SubmitAsync, so a direct call to this public method is
            // validated the same way before anything is sent.
            this.IsToolTipVisible = !string.IsNullOrEmpty(EmailText) && !this.IsEmailValid;
            if (this.IsToolTipVisible)
            {
                this.IsEmailFocused = this.IsErrorEntry;
                this.ValidateSubmitButton(false);
                return;
            }

            await this.EditEmailAsync(userInfo);
        }

        /// <summary>
        /// Sends nothing and shows no popup when userInfo or v_PellaRelUser is null. Empty phone
        /// fields are sent as null rather than as empty strings.
        /// </summary>
        private async Task EditEmailAsync(ProfileData userInfo)
        {
            EditProfileRequest editProfileRequest;
            if (userInfo != null)
            {
                editProfileRequest = new EditProfileRequest
                {
                    Email = this.EmailText,
                    FirstName = userInfo.FirstName,
                    LastName = userInfo.LastName,
                    MobilePhone = string.IsNullOrEmpty(userInfo.MobilePhone) ? null : userInfo.MobilePhone,
                    MobilePhoneCountryCode = string.IsNullOrEmpty(userInfo.MobilePhoneCountryCode) ? null : userInfo.MobilePhoneCountryCode
                };

                if (v_PellaRelUser != null)
                {
                    GeneratePopOnMainThread(PopUpNames.SignInWaitingPopUp);
                    var response = await _careLinkGateway.EditUserProfile((CareLinkIdentity)this.v_ApplicationService.GetProviderIdentity(this.v_ApplicationService.DeviceCommunicationId), editProfileRequest);
                    v_CrossPlatformService.InvokeOnMainThread(v_PopUpService.ClosePopUp);
                    // Only HTTP 200 counts as success. The local profile copy is changed and saved
                    // before navigating, so later screens see the new address.
                    if (response.HttpStatusCode == System.Net.HttpStatusCode.OK)
                    {
                        v_PellaRelUser.UserAccountState.UserProfile.EmailAddress = this.EmailText;
                        await v_PellaRelUser.UserAccountState.UpdateUserProfile(v_PellaRelUser.UserAccountState.UserProfile);
                        v_CrossPlatformService.InvokeOnMainThread(NavigateToCheckYourEmail);
                    }
                    else if (response.ErrorCode == EmailAlreadyInUseErrorCode)
                    {
                        GeneratePopOnMainThread(PopUpNames.SignUpEmailAlreadyInUsePopUp);
                    }
                    else
                    {
                        await this.HandleAPICallFailure(response).ConfigureAwait(false);
                    }
                }
            }
        }

        private bool CanSubmit()
        {
            return this.isSubmitEnabled;
        }

        /// <summary>
        /// Makes the command call CanSubmit again; ValidateSubmitButton runs it through
        /// InvokeOnMainThread.
        /// </summary>
        private void RaiseSubmitCanExecuteChanged()
        {
            ((AsyncRelayCommand)SubmitCommand).NotifyCanExecuteChanged();
        }

        private void NavigateToCheckYourEmail()
        {
            // The navigation call receives the entered address stored in the email field.
            v_NavigationService.NavigateToAsync<ChangeEmailCheckYourEmailViewModel>(email, false, true);
        }
    }
}
