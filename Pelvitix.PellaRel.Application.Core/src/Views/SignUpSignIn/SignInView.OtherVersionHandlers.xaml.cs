/*
 * Drops focus from the email and password entries when the page disappears, and moves focus to the
 * password entry on completion.
 */
using System;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

public partial class SignInView
{
    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        entryEmail.Unfocus();
        entryPassword.Unfocus();
    }

    private void UsernameEntry_Completed(object sender, EventArgs e)
    {
        entryPassword.Focus();
    }
}
