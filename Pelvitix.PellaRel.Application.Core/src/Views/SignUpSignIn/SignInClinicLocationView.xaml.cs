namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// The clinic location page of sign-in and sign-up.
/// </summary>
public partial class SignInClinicLocationView : ContentPage
{
    public SignInClinicLocationView()
    {
        InitializeComponent();
    }
}
