using System.ComponentModel;

namespace Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model
{
    /// <summary>
    /// Whether a symptom of the list is picked; its check box follows it.
    /// </summary>
    public class SymptomSelected : INotifyPropertyChanged
    {
        private bool isSelected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsSelected
        {
            get => isSelected;
            set
            {
                isSelected = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsSelected)));
            }
        }
    }
}
