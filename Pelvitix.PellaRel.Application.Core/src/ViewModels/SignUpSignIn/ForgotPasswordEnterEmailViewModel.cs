/*
 * Collects the e-mail address for a password reset and drives the entry's error and focus styling.
 * The view reports the address's validity through IsEmailValid. The reset command calls the
 * patient gateway only when that flag is set, and covers the call with the waiting pop-up. On
 * success it hands the address to the check-your-mail screen; on failure it hands the result to
 * the shared API failure handling.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The screen where a patient who forgot the password enters the account's e-mail address: a
    /// valid address asks the patient gateway for the mail that resets the password, then the
    /// patient is told to check the mail; an invalid one shows its inline error.
    /// </summary>
    public class ForgotPasswordEnterEmailViewModel : ViewModelBase
    {
        private string email = string.Empty;
        private bool isEmailValid;
        private bool isEmailErrorVisible;
        private BorderFocusColor emailEntryFocussed;

        public ForgotPasswordEnterEmailViewModel()
        {
            // Typing clears a shown error, so the border falls back to the focused colour until a
            // reset attempt fails validation again.
            OnEmailEntryTextChanged = new Command(() => { IsEmailErrorVisible = false; EmailEntryFocussed = BorderFocusColor.Focused; });
            // Refocusing keeps the error colour while the error is still shown. After a rejected
            // address, the border keeps that colour until the text changes.
            OnEmailEntryFocused = new Command(() => EmailEntryFocussed = IsEmailErrorVisible ? BorderFocusColor.Error : BorderFocusColor.Focused);
            OnResetPasswordClicked = new Command(async () => await ResetPasswordAsync());
            OnBackPress = BackButtonCommand;
        }

        public string Email
        {
            get => email;
            set
            {
                // A null from the view is stored as an empty string, so AreAllFieldsValid can read
                // Email.Length without a null check. The extra notice is needed because that
                // property is computed from Email and has no setter of its own.
                SetProperty(ref email, value ?? string.Empty);
                RaisePropertyChanged(nameof(AreAllFieldsValid));
            }
        }

        public bool IsEmailValid
        {
            get => isEmailValid;
            set => SetProperty(ref isEmailValid, value);
        }

        public bool IsEmailErrorVisible
        {
            get => isEmailErrorVisible;
            set => SetProperty(ref isEmailErrorVisible, value);
        }

        public BorderFocusColor EmailEntryFocussed
        {
            get => emailEntryFocussed;
            set => SetProperty(ref emailEntryFocussed, value);
        }

        /// <summary>
        /// The reset button is enabled once an address is entered.
        /// </summary>
        public bool AreAllFieldsValid => Email.Length > 0;

        public ICommand OnEmailEntryTextChanged { get; }

        public ICommand OnEmailEntryFocused { get; }

        public ICommand OnResetPasswordClicked { get; }

        public ICommand OnBackPress { get; }

        internal async Task ResetPasswordAsync()
        {
            // Nothing in this class sets IsEmailValid, so it holds the validity reported from
            // outside. An invalid address stops here with the inline error and the error border,
            // and no request is sent.
            if (!IsEmailValid)
            {
                IsEmailErrorVisible = true;
                EmailEntryFocussed = BorderFocusColor.Error;
                return;
            }

            GeneratePopOnMainThread(PopUpNames.SignInWaitingPopUp);
            BasicApiResult result = await ViewModelLocator.Resolve<ICareLinkGateways>().RequestPasswordReset(Email);
            // The waiting pop-up is closed before the result is checked, so it goes away on
            // success and on failure alike. The close is marshalled to the main thread because the
            // code after the await is not assumed to run there.
            v_CrossPlatformService.InvokeOnMainThread(() => v_PopUpService.ClosePopUp(PopUpNames.SignInWaitingPopUp));
            if (result.Status == ApiCallStatus.Success)
            {
                // The entered address is passed as the navigation data of the check-your-mail
                // screen.
                v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<ForgotPasswordCheckYourEmailViewModel>(Email));
            }
            else
            {
                await HandleAPICallFailure(result);
            }
        }
    }
}
