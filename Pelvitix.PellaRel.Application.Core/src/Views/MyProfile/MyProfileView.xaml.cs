namespace Pelvitix.PellaRel.Application.Core.Views.MyProfile;

/// <summary>
/// My profile: the patient's name, email and mobile phone, with the ways to edit them, to choose
/// the message preferences and to delete the account.
/// </summary>
public partial class MyProfileView : ContentPage
{
    public MyProfileView()
    {
        InitializeComponent();
    }
}
