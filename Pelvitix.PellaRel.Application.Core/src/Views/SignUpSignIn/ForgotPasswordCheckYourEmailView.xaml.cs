/*
 * MAUI page whose code-behind only loads its XAML layout.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class ForgotPasswordCheckYourEmailView: ContentPage
{
    public ForgotPasswordCheckYourEmailView()
    {
        // Builds the controls declared in the paired XAML.
        InitializeComponent();
    }
}
