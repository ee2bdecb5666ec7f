using Microsoft.Maui.Controls.Internals;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

/// <summary>
/// The page's constructor and the named elements that its InitializeComponent sets, with the
/// fields of its answer template's loader.
/// </summary>
public partial class SymptomChooseOneAnswerView
{
    private SymptomChooseOneAnswerView SymptomRecording;
    private Grid RootGrid;
    private Grid AddSymptomDetailLayout;
    private Grid HomePanelStackLayout;
    private EducationListView ListView;

    public SymptomChooseOneAnswerView()
    {
        InitializeComponent();
    }

    private sealed partial class ItemTemplateLoader
    {
        /// <summary>
        /// An answer's row passes the answer's id to the commands.
        /// </summary>
        private const string AnswerIdPath = "Item1." + nameof(PatientSymptomsJournalAnswer.AnswerId);

        internal SymptomChooseOneAnswerView root;
        private INameScope _scope155, _scope32, _scope9, _scope6, _scope2, _scope0;
        private object[] parentValues;
    }
}
