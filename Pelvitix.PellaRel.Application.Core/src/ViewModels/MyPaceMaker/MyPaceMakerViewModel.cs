using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.MyPaceMaker
{
    /// <summary>
    /// The view model of the my pacemaker screen. Its callers only create it (ViewModelLocator);
    /// ClinicData is the model of its clinic entries.
    /// </summary>
    public class MyPaceMakerViewModel : ViewModelBase
    {
    }
}
