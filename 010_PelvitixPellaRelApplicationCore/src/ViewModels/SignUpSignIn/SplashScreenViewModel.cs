using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// The first screen, shown while the app starts; the loading result replaces it.
    /// </summary>
    public class SplashScreenViewModel : ViewModelBase
    {
    }
}
