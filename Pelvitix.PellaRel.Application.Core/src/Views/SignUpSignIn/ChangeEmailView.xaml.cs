/*
 * Code-behind for a MAUI page whose markup layout is compiled at build time.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangeEmailView : ContentPage
    {
        public ChangeEmailView()
        {
            // Builds the page's controls from its markup; named elements stay null until this
            // runs.
            InitializeComponent();
        }
    }
}
