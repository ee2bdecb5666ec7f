using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The screen that asks the patient to confirm the e-mail address of a new account: the check
    /// your email screen of an address change, for the address the account was registered with.
    /// </summary>
    public class RegisteredCheckEmailViewModel : ChangeEmailCheckYourEmailViewModel
    {
        public override Task InitializeAsync(object navigationData)
        {
            return base.InitializeAsync(navigationData ?? v_PellaRelUser.GetUserName());
        }
    }

    /// <summary>
    /// The screen shown while the clinic has not yet enrolled the new account.
    /// </summary>
    public class SignUpWaitingForEnrollmentViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// The onboarding screen of a newly signed-in patient.
    /// </summary>
    public class OnboardingViewModel : ViewModelBase
    {
    }
}
