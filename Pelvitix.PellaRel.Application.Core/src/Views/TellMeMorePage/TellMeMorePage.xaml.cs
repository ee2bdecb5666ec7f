namespace Pelvitix.PellaRel.Application.Core.Views;

/// <summary>
/// Tell me more: what the connection status's active status and last communication mean; its
/// definition opens the help.
/// </summary>
public partial class TellMeMorePage : ContentPage
{
    public TellMeMorePage()
    {
        InitializeComponent();
    }
}
