using Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// View to display while the user waits for enrollment
/// </summary>
public partial class SignUpWaitingForEnrollmentView : ContentPage
{
    public SignUpWaitingForEnrollmentView()
    {
        InitializeComponent();
    }
}
