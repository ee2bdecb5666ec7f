/*
 * MAUI page code-behind with no logic; its content comes from the paired XAML markup.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn
{
    public partial class ChangeEmailCheckYourEmailView : ContentPage
    {
        public ChangeEmailCheckYourEmailView()
        {
            // Builds the XAML-defined layout; without it the page renders empty.
            InitializeComponent();
        }
    }
}
