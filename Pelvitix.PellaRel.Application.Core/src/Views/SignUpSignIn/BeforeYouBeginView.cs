using CommunityToolkit.Maui.Behaviors;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Infrastructure.Utilities;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Media;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn
{
    /// <summary>
    /// Represents the view for the "Before You Begin" screen in the sign-up/sign-in flow.
    /// </summary>
    [XamlFilePath("Views\\SignUpSignIn\\BeforeYouBeginView.xaml")]
    public partial class BeforeYouBeginView : ContentPage
    {
        private Grid RootGrid;
        private Grid BeforeYouBeginLayout;

        /// <summary>
        /// Only runs InitializeComponent, so the page's whole layout comes from the XAML file named
        /// in the XamlFilePath attribute. Work that belongs to this screen has to go in that
        /// markup, or be added here after the call.
        /// </summary>
        public BeforeYouBeginView()
        {
            // Builds the controls declared in the XAML. Any code that later reads those named
            // elements must come after this call, or the elements will not exist yet.
            InitializeComponent();
        }
    }
}
