namespace Pelvitix.PellaRel.Application.Core.Views.MyProfile;

/// <summary>
/// Message preferences: whether messages come by email, text or push, and the verification of
/// the mobile phone by a text.
/// </summary>
public partial class MessagePreferencesView : ContentPage
{
    public MessagePreferencesView()
    {
        InitializeComponent();
    }
}
