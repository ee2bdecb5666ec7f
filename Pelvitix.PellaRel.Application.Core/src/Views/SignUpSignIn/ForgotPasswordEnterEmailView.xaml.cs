/*
 * Code-behind for a .NET MAUI page whose constructor loads its XAML-defined layout through
 * InitializeComponent.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class ForgotPasswordEnterEmailView : ContentPage
{
    private Grid RootGrid;
    private Entry EmailEntry;

    public ForgotPasswordEnterEmailView()
    {
        InitializeComponent();
    }
}
