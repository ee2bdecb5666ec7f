/*
 * Drives a discard-changes confirmation. InitializeAsync turns the navigation data into a private
 * destination. The discard command later closes the pop-up, reports No to any registered button
 * handler, then navigates to that destination. Continue editing only closes the pop-up. If
 * InitializeAsync has not run, the field keeps its default, Previous.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using System.ComponentModel;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class DiscardConfirmationPopUpViewModel : ViewModelBase
    {
        private NavigationDestination _navigationDestination;

        public ICommand DiscardCommand => new Command(async () => await Discard());

        public ICommand ContinueEditingCommand => new Command(() =>
        {
            v_PopUpService.ClosePopUp();
        });

        private async Task Discard()
        {
            v_PopUpService.ClosePopUp();

            // The handler hears No after the pop-up closes and before any navigation starts.
            PopupButtonHandler?.Invoke(PopupButtonId.No);

            switch (_navigationDestination)
            {
                case NavigationDestination.SymptomJournalMainView:
                    await v_NavigationService.RemoveUpToAsync<SymptomJournalMainViewModel>();
                    break;
                case NavigationDestination.Previous:
                    GoBack();
                    break;
                case NavigationDestination.EditProfileView:
                    await v_NavigationService.NavigateToAsync<EditProfileViewModel>();
                    break;
                default:
                    // Reached when the destination holds an enum value that the switch does not
                    // list.
                    throw new InvalidEnumArgumentException(nameof(_navigationDestination));
            }
        }

        public override Task InitializeAsync(object navigationData)
        {
            // An AddSymptomDetailViewModel maps to SymptomJournalMainView, and null or empty text
            // maps to Previous. Other text is parsed as a name or number, so "EditProfileView"
            // gives EditProfileView and "Foo" falls back to Previous. A numeric string such as "7"
            // parses but leads to the throw in Discard.
            _navigationDestination = navigationData is AddSymptomDetailViewModel ? NavigationDestination.SymptomJournalMainView
                : string.IsNullOrEmpty(navigationData?.ToString()) ? NavigationDestination.Previous
                : Enum.TryParse<NavigationDestination>(navigationData.ToString(), out _navigationDestination) ? _navigationDestination
                : NavigationDestination.Previous;

            // No work here is asynchronous, so an already completed task is returned.
            return Task.FromResult(false);
        }

        private enum NavigationDestination
        {
            Previous = 0,
            SymptomJournalMainView,
            EditProfileView,
        }
    }
}
