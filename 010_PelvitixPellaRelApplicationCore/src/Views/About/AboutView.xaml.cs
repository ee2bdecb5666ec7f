namespace Pelvitix.PellaRel.Application.Core.Views.About
{
    /// <summary>
    /// About: the app's details, contact us, legal information and the privacy statement. The page
    /// is built by the decompiled InitializeComponent of AboutView.xaml.generated.cs.
    /// </summary>
    public partial class AboutView
    {
        private Grid RootGrid;
        private Grid AboutLayout;
        private VerticalStackLayout menuStack;

        public AboutView()
        {
            InitializeComponent();
        }
    }
}
