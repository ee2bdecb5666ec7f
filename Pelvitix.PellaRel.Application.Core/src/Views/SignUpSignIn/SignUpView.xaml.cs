namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// The page where a new patient enters the account's email address and password.
/// </summary>
public partial class SignUpView : ContentPage
{
    public SignUpView()
    {
        InitializeComponent();
    }
}
