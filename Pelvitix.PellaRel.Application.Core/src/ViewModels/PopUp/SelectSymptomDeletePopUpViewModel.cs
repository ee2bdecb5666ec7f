/*
 * Confirms deleting a symptom. InitializeAsync takes the calling SelectSymptomsViewModel, finds
 * the symptom matching its SymptomID and puts a localized description in PopUpText. Delete closes
 * the pop-up and reports PopupButton1 to the button handler; no deletion happens here. Cancel only
 * closes.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    public class SelectSymptomDeletePopUpViewModel : ViewModelBase
    {
        private string _popUpText = string.Empty;

        public SelectSymptomDeletePopUpViewModel()
        {
        }

        public string PopUpText
        {
            get => _popUpText;
            set => SetProperty(ref _popUpText, value);
        }

        public ICommand DeleteCommand => new Command(DeleteCommandExecute);

        public ICommand CancelCommand => new Command(() => { v_PopUpService.ClosePopUp(); });

        private void DeleteCommandExecute()
        {
            v_PopUpService.ClosePopUp();
            PopupButtonHandler?.Invoke(PopupButtonId.PopupButton1);
        }

        public override Task InitializeAsync(object navigationData)
        {
            // The cast throws if navigationData is any other type.
            Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SelectSymptomsViewModel selectSymptomsViewModels = (Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal.SelectSymptomsViewModel)navigationData;
            int id = selectSymptomsViewModels.SymptomID;
            // First throws when no entry's Item1 has the selected id.
            string symptomName = selectSymptomsViewModels.SymptomListCollection
                .First(value => { return value.Item1.SymptomId.Equals(id); })
                .Item1.SymptomName;
            // The localized resource is a format string whose placeholder receives the symptom
            // name.
            PopUpText = string.Format(TranslateExtensionForViewModel.Localize("SelectSymptoms_SymptomDeletePopUp_Description"), symptomName);

            return Task.FromResult(false);
        }
    }
}
