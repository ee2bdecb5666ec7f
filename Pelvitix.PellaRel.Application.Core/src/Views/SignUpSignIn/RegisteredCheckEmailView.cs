namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// Check your email after the account was registered: the same page as after an address change.
/// </summary>
public class RegisteredCheckEmailView : ChangeEmailCheckYourEmailView
{
}
