using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission
{
    /// <summary>
    /// The page sheet that tells the patient a transmission cannot be sent now.
    /// </summary>
    public class TransmissionCannotBeSentPageSheetViewModel : ViewModelBase
    {
    }
}
