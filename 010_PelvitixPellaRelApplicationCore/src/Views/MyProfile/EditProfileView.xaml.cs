using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.Helpers;
using Pelvitix.PellaRel.Domain.UserManagement.Utilities;
using Microsoft.Maui.Controls.Shapes;
using Pelvitix.PellaRel.Infrastructure.Platform.AnalyticsService.Background;
using System.CodeDom.Compiler;
using Application = Microsoft.Maui.Controls.Application;

namespace Pelvitix.PellaRel.Application.Core.Views.MyProfile;

[XamlFilePath("Views\\MyProfile\\EditProfileView.xaml")]
public partial class EditProfileView : ContentPage
{ 
    /// <summary>
    /// Handler for the page's appearing event; it runs on each appearance, so focus returns to the
    /// name field whenever the user comes back to this page.
    /// </summary>
    private void PageAppearing(object sender, EventArgs e)
    {        
        // Focus is requested so the keyboard opens on the name entry immediately.
        txtName.Focus();
    }
}
