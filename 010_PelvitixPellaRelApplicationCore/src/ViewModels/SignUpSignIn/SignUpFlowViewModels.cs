using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The screen that asks the patient to confirm the e-mail address of a new account.
    /// </summary>
    public class RegisteredCheckEmailViewModel : ViewModelBase
    {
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

    /// <summary>
    /// The screen that shows the progress of setting up the patient's monitor.
    /// </summary>
    public class SignUpProgressViewModel : ViewModelBase
    {
    }

    /// <summary>
    /// The screen where a patient who forgot the password enters the account's e-mail address.
    /// </summary>
    public class ForgotPasswordEnterEmailViewModel : ViewModelBase
    {
    }
}
