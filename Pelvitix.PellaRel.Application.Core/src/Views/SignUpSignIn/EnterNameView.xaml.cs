namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn;

/// <summary>
/// The page where a new patient enters the first and last name.
/// </summary>
public partial class EnterNameView : ContentPage
{
    public EnterNameView()
    {
        InitializeComponent();
    }
}
