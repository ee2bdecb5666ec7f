/*
 * Content page whose constructor loads its compiled XAML layout.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.Tabs;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class HomePage : ContentPage
{
    public HomePage()
    {
        // Builds the page's controls declared in XAML.
        InitializeComponent();
    }
}
