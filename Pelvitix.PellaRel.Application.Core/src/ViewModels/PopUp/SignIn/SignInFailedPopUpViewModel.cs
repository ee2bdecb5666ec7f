namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.SignIn;

using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

/// <summary>
/// The SignInFailedPopUpViewModel class.
/// </summary>
public class SignInFailedPopUpViewModel : ViewModelBase
{
    #region Commands

    /// <summary>Gets the Close Pop Up Command.</summary>    
    public ICommand ClosePopUpCommand
    {
        get { return new Command(ClosePopUpExecute); }
    }

    private void ClosePopUpExecute()
    {
        this.PopUpService.ClosePopUp();
    }
    #endregion
}
