using System.Threading.Tasks;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The screen that shows the progress of setting up the patient's account and monitor. Coming
    /// from the serial number (false), it creates the account that the patient set up and goes on
    /// to check your email, or shows the popup of the patient gateway's refusal. Coming from
    /// sign-in (true), the sign-in's re-attempts decide where the app goes.
    /// </summary>
    public class SignUpProgressViewModel : ViewModelBase
    {
        /// <summary>
        /// The patient gateway's error codes for an account it does not create.
        /// </summary>
        private const int EmailAlreadyInUseErrorCode = 6;
        private const int DeviceSerialNumberInvalidErrorCode = 7;
        private const int InvalidInstrumentTypeErrorCode = 8;

        private bool isSignIn;

        public override Task InitializeAsync(object navigationData)
        {
            isSignIn = navigationData is true;
            return base.InitializeAsync(navigationData);
        }

        public override async void OnPageAppeared()
        {
            base.OnPageAppeared();
            if (!isSignIn)
            {
                await CreateAccountAsync();
            }
        }

        internal async Task CreateAccountAsync()
        {
            SignInResult result = await v_PellaRelUser.CreateAccount();
            v_CrossPlatformService.InvokeOnMainThread(() => HandleSignUpResult(result));
        }

        private async void HandleSignUpResult(SignInResult result)
        {
            if (result.Status == ApiCallStatus.Success)
            {
                await v_NavigationService.ReInitializeAsync<RegisteredCheckEmailViewModel>();
                return;
            }

            switch (result.Status == ApiCallStatus.MeaningfulError ? result.ErrorCode : null)
            {
                case DeviceSerialNumberInvalidErrorCode:
                    v_PopUpService.GeneratePopUp(PopUpNames.SignUpDeviceSerialNumberIsInvalidPopUp, null, _ => GoBack(), new ErrorCodeContainer(ErrorCodes.InvalidDeviceSerialNumberFormat));
                    break;
                case EmailAlreadyInUseErrorCode:
                    v_PopUpService.GeneratePopUp(PopUpNames.SignUpEmailAlreadyInUsePopUp, null, _ => v_NavigationService.RemoveUpToAsync<SignUpViewModel>());
                    break;
                case InvalidInstrumentTypeErrorCode:
                    v_PopUpService.GeneratePopUp(PopUpNames.SignUpInvalidInstrumentTypePopUp);
                    break;
                default:
                    var maskedErrorCode = ErrorCodeContainer.GetMaskedErrorCode((int)result.HttpStatusCode, result.ErrorMessage);
                    v_PopUpService.GeneratePopUp(PopUpNames.SignUpAccountNotCreatedPopUp, errorCode: new ErrorCodeContainer(ErrorCodes.HttpErrorAvailable, maskedErrorCode));
                    break;
            }
        }
    }
}
