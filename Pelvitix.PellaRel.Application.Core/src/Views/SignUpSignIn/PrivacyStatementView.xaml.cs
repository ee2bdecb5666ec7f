namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// The privacy statement, agreed to after the terms of use or read from About.
/// </summary>
public partial class PrivacyStatementView : ContentPage
{
    public PrivacyStatementView()
    {
        InitializeComponent();
    }
}
