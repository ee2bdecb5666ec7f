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
    protected override void OnDisappearing()
    {
        entryPassword.Unfocus();
        entryEmail.Unfocus();
    }
}
