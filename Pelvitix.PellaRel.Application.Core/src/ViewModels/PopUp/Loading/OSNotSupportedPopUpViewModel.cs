/*
 * Pop-up view model with no state of its own. Its tap command awaits a modal navigation to
 * HelpPageSheetViewModel through the v_NavigationService inherited from ViewModelBase.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Loading
{
    public class OSNotSupportedPopUpViewModel : ViewModelBase
    {
        /// <summary>
        /// Each read of this property builds a new Command, so no instance is cached between
        /// bindings.
        /// </summary>
        public ICommand TapCommand => new Command(async () => await TapCommandExecute());

        private async Task TapCommandExecute()
        {
            await v_NavigationService.NavigateToModalAsync<HelpPageSheetViewModel>();
        }

        public OSNotSupportedPopUpViewModel()
        {
        }
    }

}
