using Pelvitix.PellaRel.Application.Core.ViewModels.About;

namespace Pelvitix.PellaRel.Application.Core.Views.About
{
    /// <summary>
    /// About: the app's details, contact us, legal information and the privacy statement. The page
    /// is built by the InitializeComponent of AboutView.xaml.generated.cs.
    /// </summary>
    public partial class AboutView
    {
        private Grid RootGrid;
        private Grid AboutLayout;
        private VerticalStackLayout menuStack;

        public AboutView()
        {
            InitializeComponent();

            // The first commit hides these paths: the three items' taps run the view model's commands.
            var commands = new[] { nameof(AboutViewModel.ContactUsCommand), nameof(AboutViewModel.LegalInformationCommand), nameof(AboutViewModel.PrivacyStatementCommand) };
            var taps = menuStack.Children.OfType<Grid>().SelectMany(item => item.GestureRecognizers.OfType<TapGestureRecognizer>()).ToList();
            for (int index = 0; index < commands.Length; index++)
            {
                taps[index].SetBinding(TapGestureRecognizer.CommandProperty, new Binding(commands[index]));
            }
        }
    }
}
