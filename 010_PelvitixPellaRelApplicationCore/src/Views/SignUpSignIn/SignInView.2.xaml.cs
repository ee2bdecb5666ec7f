using System;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class SignInView
{
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Unfocus both entries so the soft keyboard closes after leaving the page.
        nyb63mlt70.Unfocus();
        ch4mpc17frkkr.Unfocus();
    }

    private void UsernameEntry_Completed(object sender, EventArgs e)
    {
        // Completing the user name entry moves input to the second field, the password entry.
        ch4mpc17frkkr.Focus();
    }
}
