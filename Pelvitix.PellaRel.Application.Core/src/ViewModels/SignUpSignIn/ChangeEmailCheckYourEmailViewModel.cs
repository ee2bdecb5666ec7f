namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    using System.Threading.Tasks;
    using System.Windows.Input;
    using CommunityToolkit.Mvvm.Input;
    using Pelvitix.PellaRel.Application.Core.Localization;
    using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
    using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
    using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
    using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
    using Microsoft.Maui.Controls;

    /// <summary>
    /// ChangeEmailCheckYourEmailViewModel
    /// </summary>
    public class ChangeEmailCheckYourEmailViewModel : ViewModelBase
    {
        /// <summary>
        /// For Formatting Label
        /// </summary>
        private FormattedString formattedString;

        /// <summary>
        /// Defines the changeEmailNavigate.
        /// </summary>
        private ICommand changeEmailNavigate;

        /// <summary>
        /// Initializes a new instance of the <see cref="ChangeEmailCheckYourEmailViewModel"/> class.
        /// </summary>        
        public ChangeEmailCheckYourEmailViewModel()
        {
            this.LoadMenu(MenuContexts.None);
            this.ChangeEmail = new Command(this.ChangeEmailExecute);
            this.RegisterMoveAppToBackgroundOnBackButton();
        }

        /// <summary>
        /// Gets or sets the FormattedString.
        /// </summary>
        public FormattedString FormattedString
        {
            get { return this.formattedString; }
            set { this.SetProperty(ref this.formattedString, value); }
        }

        /// <summary>
        /// InitializeAsync
        /// </summary>
        /// <param name="navigationData">navigationData</param>
        /// <returns>Task</returns>
        public override Task InitializeAsync(object navigationData)
        {
            //code implemented to extract the mail id passed from change email check your email screen. 
            string email = string.Empty;
            email = (string)navigationData;
            string checkYourEmailLabelText = TranslateExtensionForViewModel.Localize("ChangeEmailCheckYouremailDescCorrectText");
            string stringwithValue = string.Format(System.Globalization.CultureInfo.InvariantCulture, checkYourEmailLabelText, email);
            this.FormattedString = StringHelper.DisplayLabelWithFormattedBoldText(stringwithValue);

            return Task.FromResult(false);
        }

        /// <summary>
        /// Gets or sets the ChangeEmail.
        /// </summary>  
        public ICommand ChangeEmail
        {
            get { return this.changeEmailNavigate; }
            private set { this.changeEmailNavigate = value; }
        }

        /// <summary>
        /// Gets the Command to Resend the Email Confirmation Link
        /// </summary>
        public IAsyncRelayCommand ReSendEmailCommand
        {
            get { return new AsyncRelayCommand(this.ResendEmailConfirmation); }
        }

        /// <summary>
        /// The Method to Resend the Email Confirmation Link
        /// </summary>
        public async Task ResendEmailConfirmation()
        {
            this.GeneratePopOnMainThread(PopUpNames.SignInWaitingPopUp);

            var result = await this.v_PellaRelUser.ResendConfirmationEmail();
            this.v_CrossPlatformService.InvokeOnMainThread(this.v_PopUpService.ClosePopUp);
            if (result.Status == Domain.ClinicProvider.ApiResult.ApiCallStatus.Success)
            {
                this.v_CrossPlatformService.InvokeOnMainThread(this.SignUpResendEmailSuccess);
            }
            else
            {
                await this.HandleAPICallFailure(result).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Navigates to change email screen.
        /// </summary>
        private void ChangeEmailExecute()
        {
            this.v_NavigationService.NavigateToAsync<ChangeEmailViewModel>();
        }

        /// <summary>
        /// Handles the Email Resend Event
        /// </summary>
        private void SignUpResendEmailSuccess()
        {
            this.PopUpName = PopUpNames.SignUpResendEmailPopUp;
            this.v_PopUpService.GeneratePopUp(this.PopUpName);
        }
    }
}
