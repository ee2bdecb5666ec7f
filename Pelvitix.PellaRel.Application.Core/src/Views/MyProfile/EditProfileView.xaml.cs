/*
 * Code-behind for the profile edit page: it loads the XAML, sets ShowPopUp on the view model when
 * the country code is tapped, and focuses the name entry.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;
using Pelvitix.PellaRel.Application.Core.Resources;
using Microsoft.Maui.Controls.Shapes;
using System.CodeDom.Compiler;
using Application = Microsoft.Maui.Controls.Application;

namespace Pelvitix.PellaRel.Application.Core.Views.MyProfile;

public partial class EditProfileView : ContentPage
{
    public EditProfileView()
    {
        InitializeComponent();
    }

    /// <summary>
    /// A tap on the country code opens the list of countries.
    /// </summary>
    private void OnCountryTapped(object sender, EventArgs e)
    {
        // If the binding context is not an EditProfileViewModel, for example before one is
        // assigned, the tap does nothing.
        if (BindingContext is EditProfileViewModel viewModel)
        {
            viewModel.ShowPopUp = true;
        }
    }

    private void PageAppearing(object sender, EventArgs e)
    {        
        txtName.Focus();
    }
}
