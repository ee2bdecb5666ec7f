/*
 * Pop-up view model whose OK command resolves IDependencyService from ViewModelLocator, gets
 * ICloseApplication from it and calls closeApplication. Nothing is cached between executions.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using System.Windows.Input;
using Command = CommunityToolkit.Mvvm.Input.RelayCommand;


namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.Loading
{
    public class PhoneNotCompatiblePopUpViewModel : ViewModelBase
    {
        public ICommand PopupOkCommand
        {
            get
            {
                // Fully qualified because this file's Command alias names RelayCommand. A new
                // command is built on every read.
                return new Microsoft.Maui.Controls.Command(() => this.PopupOklCommandExecute());
            }
        }

        private void PopupOklCommandExecute()
        {
            var dependencyService = Pelvitix.PellaRel.Application.Core.ViewModels.Common.ViewModelLocator.Resolve<IDependencyService>();
            ICloseApplication closeApplication = dependencyService.Get<ICloseApplication>();
            closeApplication.closeApplication();
        }

        public PhoneNotCompatiblePopUpViewModel()
        {

        }
    }
}
