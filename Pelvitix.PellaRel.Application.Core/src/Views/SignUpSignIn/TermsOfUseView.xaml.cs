namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// The terms of use that a patient agrees to after the first sign-in.
/// </summary>
public partial class TermsOfUseView : ContentPage
{
    public TermsOfUseView()
    {
        InitializeComponent();
    }
}
