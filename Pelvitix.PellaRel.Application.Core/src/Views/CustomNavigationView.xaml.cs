/*
 * NavigationPage subclass whose two constructors, with or without a root page, load the XAML
 * layout.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views;

public partial class CustomNavigationView : NavigationPage
{
    public CustomNavigationView()
    {
        InitializeComponent();
    }

    public CustomNavigationView(Page root) : base(root)
    {
        InitializeComponent();
    }
}
