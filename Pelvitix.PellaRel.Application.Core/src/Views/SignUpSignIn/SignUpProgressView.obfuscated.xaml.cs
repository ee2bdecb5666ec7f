/*
 * A MAUI content page whose constructor loads the layout declared in its XAML.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class SignUpProgressView : ContentPage
{
    public SignUpProgressView()
    {
        this.InitializeComponent();
    }
}
