namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;
public partial class SignInView : ContentPage
{
    public SignInView()
    {

        InitializeComponent();

        // Set after InitializeComponent so the named entries exist; only capitalisation is turned
        // off.
        entryEmail.Keyboard = Keyboard.Create(KeyboardFlags.CapitalizeNone);
        // Subscribed once per page instance, so the handler fires on every completion.
        entryPassword.Completed += OnEntryPasswordCompleted;
    }
    /// <summary>
    /// Completing the password signs in, as the sign-in button does while it is enabled.
    /// </summary>
    private void OnEntryPasswordCompleted(object sender, System.EventArgs e)
    {
        if (BindingContext is ViewModels.SignUpSignIn.SignInViewModel { IsEnable: true } viewModel)
        {
            viewModel.NavigateToDashboard.Execute(null);
        }
    }

    protected override void OnDisappearing()
    {
        entryPassword.Unfocus();
        entryEmail.Unfocus();
    }
}
