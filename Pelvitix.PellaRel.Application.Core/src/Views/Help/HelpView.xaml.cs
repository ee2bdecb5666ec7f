namespace Pelvitix.PellaRel.Application.Core.Views.Help;

/// <summary>
/// Help: the help pages the app ships, opened from the menu.
/// </summary>
public partial class HelpView : ContentPage
{
    public HelpView()
    {
        InitializeComponent();
    }
}
