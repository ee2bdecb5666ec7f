using Pelvitix.PellaRel.Application.Core.ViewModels.ForceQuit;

namespace Pelvitix.PellaRel.Application.Core.Views.ForceQuit
{
    /// <summary>
    /// Force quit: why the app had to close, with more or less of it, and "I understand". The page
    /// is built by the InitializeComponent of ForceQuitView.xaml.cs; ForceQuit is the
    /// page's own name in it.
    /// </summary>
    public partial class ForceQuitView
    {
        private ForceQuitView ForceQuit;
        private Grid RootGrid;
        private Button btnSubmit;

        public ForceQuitView()
        {
            InitializeComponent();

            // The first commit hides these paths.
            btnSubmit.SetBinding(Button.CommandProperty, nameof(ForceQuitViewModel.IUnderstandButtonCommand));
        }
    }
}
