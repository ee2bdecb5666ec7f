/*
 * Binds the symptom journal page's controls to SymptomJournalMainViewModel after
 * InitializeComponent has built them. The controls are the back button, the entry list, the add
 * button in the list header, the empty-state label and the load-more button. None of these
 * bindings sets a source, so each resolves against the page's BindingContext. SymptomItemTemplate
 * builds each entry's row and needs the page as its root.
 */
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    /// <summary>
    /// The symptom journal's list; its layout is built by InitializeComponent.
    /// </summary>
    public partial class SymptomJournalMainView
    {
        /// <summary>
        /// These fields are filled by InitializeComponent, which is why the constructor reads them
        /// only after that call.
        /// </summary>
        private SymptomJournalMainView SymptomJournalMain;
        private Grid RootGrid;
        private Grid SymptomJournalLayout;
        private CollectionView SymptomListView;
        private Label NoSymptomLabel;
        private Button LoadMoreButton;

        public SymptomJournalMainView()
        {
            // Must run first, since the controls bound below exist only afterwards. The lookups
            // use Single(), so each throws unless exactly one NavigationBarButton sits in the
            // layout's child grids and exactly one WordWrapButton sits in the list header, which
            // must be a Layout.
            InitializeComponent();

            // The first commit hides these paths: the page joins its controls to the view model's members.
            SymptomJournalLayout.Children.OfType<Grid>().SelectMany(grid => grid.Children).OfType<NavigationBarButton>().Single()
                .SetBinding(NavigationBarButton.NavigationCommandProperty, new Binding(nameof(SymptomJournalMainViewModel.BackButtonCommand)));
            // Each item of SymptomJournalEntries becomes one row built by the item template.
            SymptomListView.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(SymptomJournalMainViewModel.SymptomJournalEntries)));
            ((Layout)SymptomListView.Header).GetVisualTreeDescendants().OfType<WordWrapButton>().Single()
                .SetBinding(Button.CommandProperty, new Binding(nameof(SymptomJournalMainViewModel.AddSymptomCommand)));
            NoSymptomLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(SymptomJournalMainViewModel.IsNoSymptomVisible)));
            // Visibility and command both come from the view model, so the button appears and acts
            // only when the view model allows more entries.
            LoadMoreButton.SetBinding(VisualElement.IsVisibleProperty, new Binding(nameof(SymptomJournalMainViewModel.IsLoadMoreVisible)));
            LoadMoreButton.SetBinding(Button.CommandProperty, new Binding(nameof(SymptomJournalMainViewModel.LoadMoreCommand)));
        }

        /// <summary>
        /// The row of a journal entry: when the symptoms happened; a tap opens the entry's summary.
        /// </summary>
        private sealed class SymptomItemTemplate
        {
            /// <summary>
            /// The page whose BindingContext supplies the open command; it must be set before
            /// LoadDataTemplate runs because the tap binding uses it as its source.
            /// </summary>
            public SymptomJournalMainView root;

            public object LoadDataTemplate()
            {
                var tapGesture = new TapGestureRecognizer();
                // nameof(BindingContext) yields "BindingContext", so the path runs from the page
                // to its view model rather than from the row's entry.
                tapGesture.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(nameof(BindingContext) + "." + nameof(SymptomJournalMainViewModel.OpenSymptomSummaryCommand), source: root));
                // The path "." passes the whole journal entry as the parameter.
                tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

                var label = new Label { Margin = new Thickness(16, 12) };
                label.SetBinding(Label.TextProperty, new Binding(nameof(SymptomJournalEntry.ApproximateSymptomTime)));

                // The collection initializer adds the label as the grid's only child; the tap
                // gesture sits on the grid so the whole row responds.
                var grid = new Grid { label };
                grid.GestureRecognizers.Add(tapGesture);
                return grid;
            }
        }
    }
}
