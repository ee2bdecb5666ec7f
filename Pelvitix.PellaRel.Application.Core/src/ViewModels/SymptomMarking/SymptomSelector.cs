/*
 * Holds one selectable flag, and setting IsSelected goes through the base class's SetProperty,
 * which stores the value in the backing field.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking
{
    public class SymptomSelector : NotifyPropertyChangedBase
    {
        private bool isSelected;
        public bool IsSelected
        {
            get
            {
                return isSelected;
            }
            set
            {
                SetProperty(ref isSelected, value, "");
            }
        }

        public SymptomSelector()
        {
        }
    }
}
