using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal
{
    public class SelectSymptomsViewModel : ViewModelBase
    {
        /// <summary>
        /// Property to show or hide the add button
        /// </summary>
        public bool IsAddButtonVisible
        {
            get { return isAddVisible; }
            set { SetProperty(ref isAddVisible, value); }
        }

        /// <summary>
        ///  Selected Symptom collection
        /// </summary>
        public ObservableCollection<Tuple<Symptom, SymptomSelected>> SymptomListCollection
        {
            get { return _symptomCollection; }
            set { SetProperty(ref _symptomCollection, value); }
        }

        /// <summary>
        /// SymptomID which needs to be Deleted
        /// </summary>
        public int SymptomID
        {
            get
            {
                return _selectedSymptomID;
            }

            set
            {
                _selectedSymptomID = value;
            }
        }

        /// <summary>
        /// Command to add the custom symptom.
        /// </summary>
        public ICommand InsertCustomOptionCommand
        {
            get
            {
                return _insertCustomOptionCommand;
            }

            set
            {
                _insertCustomOptionCommand = value;
            }
        }

        /// <summary>
        /// Delete the selected symptoms.
        /// </summary>
        public ICommand DeleteCustomOptionCommand
        {
            get
            {
                return _deleteCustomOptionCommand;
            }

            set
            {
                _deleteCustomOptionCommand = value;
            }
        }

        /// <summary>
        /// Commad to toggle check box.
        /// </summary>
        public ICommand MakeCheckBoxVisibleCommand
        {
            get
            {
                return _makeCheckBoxVisibleCommand;
            }

            set
            {
                _makeCheckBoxVisibleCommand = value;
            }
        }

        /// <summary>
        /// Command to go to the next step.
        /// </summary>
        public ICommand NextStepCommand
        {
            get
            {
                return _nextStepCommand;
            }

            set
            {
                _nextStepCommand = value;
            }
        }

        /// <summary>
        /// Text of the custom symptom entered by the user
        /// </summary>
        public string AddOtherOptionText
        {
            get { return _addOtherOptionText; }
            set
            {
                SetProperty(ref _addOtherOptionText, value);
                IsAddButtonVisible = !string.IsNullOrEmpty(_addOtherOptionText);
            }
        }

        /// <summary>
        /// Property to tell whether a symptom is selected
        /// </summary>
        public bool IsSymptomSelected
        {
            get { return isSymptomSelected; }
            set { SetProperty(ref isSymptomSelected, value); }
        }

        private readonly ISymptomDataService _symptomDataService;

        private readonly List<Symptom> _tempSymptomList = new List<Symptom>();

        /// <summary>
        /// string for holding the entered text by user
        /// </summary>
        private string _addOtherOptionText;

        /// <summary>
        /// bool for holding whether a symptom is selected
        /// </summary>
        private bool isSymptomSelected = false;

        /// <summary>
        /// bool for holding the add button visibility
        /// </summary>
        private bool isAddVisible = false;

        private ObservableCollection<Tuple<Symptom, SymptomSelected>> _symptomCollection;

        /// <summary>
        /// Id of the symptom to be deleted
        /// </summary>
        private int _selectedSymptomID;

        private ICommand _insertCustomOptionCommand;

        private ICommand _deleteCustomOptionCommand;

        private ICommand _makeCheckBoxVisibleCommand;

        private ICommand _nextStepCommand;

        public SelectSymptomsViewModel(ISymptomDataService symptomOptionDataService = null)
        {
            _addOtherOptionText = string.Empty; //Initially text will be initialized empty
            _symptomCollection = new ObservableCollection<Tuple<Symptom, SymptomSelected>>();
            _symptomDataService = symptomOptionDataService ?? ApplicationContainer.Resolve<ISymptomDataService>();

            InsertCustomOptionCommand = new Command(CommitCustomOption);
            DeleteCustomOptionCommand = new Command(DeleteCustomOption);
            MakeCheckBoxVisibleCommand = new Command(OnToggleCheckBoxOptionChange);
            NextStepCommand = new Command(NextStep);

            FillData();
            var tempCollection = new ObservableCollection<Tuple<Symptom, SymptomSelected>>();

            for (var i = 0; i <= _tempSymptomList.Count - 1; i++)
            {
                tempCollection.Add(Tuple.Create(_tempSymptomList[i],
                    new SymptomSelected
                    {
                        IsSelected = false
                    }));
            }

            SymptomListCollection = tempCollection;
        }

        /// <summary>
        ///  Override the Gobackk Comamnd
        /// </summary>
        public override void GoBack()
        {
            EndEntryView();

            if (SymptomListCollection.Any(xx => xx.Item2.IsSelected))
            {
                v_PopUpService.GeneratePopUp(Services.PopUpService.PopUpNames.DiscardConfirmationPopUp, null, null, null);
            }
            else
            {
                base.GoBack();
            }
        }

        /// <summary>
        /// Gets the last element from Symptom collections
        /// </summary>
        private int GetSymptomsMaxElement()
        {
            var Maximum = 0;
            foreach (var symptom in SymptomListCollection.Select(symptom => symptom.Item1.SymptomId))
            {
                if (symptom > Maximum)
                {
                    Maximum = symptom;
                }
            }

            return Maximum;
        }

        /// <summary>
        /// Adds the custom symptom entered by the user
        /// </summary>
        private void CommitCustomOption()
        {
            if (string.IsNullOrEmpty(AddOtherOptionText))
            {
                return;
            }

            var symptom = new Symptom
            {
                IsUserDefinedSymptom = true,
                SymptomId = GetSymptomsMaxElement() + 1,
                SymptomName = AddOtherOptionText,
                IsSymptomSelected = true
            };

            AddOtherOptionText = string.Empty;
            SymptomListCollection.Insert(0, Tuple.Create(symptom,
                new SymptomSelected
                {
                    IsSelected = symptom.IsSymptomSelected
                }));

            _symptomDataService.InsertEntry(symptom);
        }

        /// <summary>
        /// User deletes the custom option.
        /// </summary>
        /// <param name="parameterID">Id of the symptom to be deleted</param>
        private void DeleteCustomOption(object parameterID)
        {
            SymptomID = (int)parameterID;
            v_PopUpService.GeneratePopUp(Services.PopUpService.PopUpNames.SelectSymptomDeleteWarning, this, popupButtonId =>
            {
                if (popupButtonId == Services.PopUpService.PopupButtonId.PopupButton1)
                {
                    ViewModelLocator.Resolve<ISymptomDataService>().DeleteEntry(SymptomID);
                    SymptomListCollection.Remove(SymptomListCollection.First(IsSymptomToDelete));
                    var symptomListCollection = SymptomListCollection;
                    SymptomListCollection = new ObservableCollection<Tuple<Symptom, SymptomSelected>>();
                    SymptomListCollection = symptomListCollection;
                }
            }, null);
        }

        /// <summary>
        /// Toggle the check box when user taps on the cell.
        /// </summary>
        /// <param name="parameterID">Id of the cell tapped</param>
        private void OnToggleCheckBoxOptionChange(object parameterID)
        {
            var vInfo = SymptomListCollection.FirstOrDefault(v => v.Item1.SymptomId == (int)parameterID);

            if (vInfo == null)
            {
                return;
            }

            vInfo.Item2.IsSelected = !vInfo.Item2.IsSelected;
            vInfo.Item1.IsSymptomSelected = !vInfo.Item1.IsSymptomSelected;
        }

        /// <summary>
        /// Saves the information for selected symptoms and navigates to the symptom detail page.
        /// </summary>
        private async void NextStep()
        {
            EndEntryView();
            await v_NavigationService.NavigateToAsync<AddSymptomDetailViewModel>(GetAllSelectedSymptom(), false, true);
        }

        /// <summary>
        /// Fills the initial data for creating collection
        /// </summary>
        private void FillData()
        {
            //Get Data from the Database
            foreach (var item in _symptomDataService.AllEntries())
            {
                var test1 = new Symptom { SymptomId = item.SymptomId };

                if (item.IsUserDefinedSymptom == false)// This will be true only when symptom is predefined (Nausea/Sensitivity to light/Blurred vision/Sensitivity to sound)
                {
                    test1.SymptomName = TranslateExtensionForViewModel.Localize(item.SymptomName);
                }
                else //It will be true when symptom is custom (User Defined) symptom.
                {
                    test1.SymptomName = item.SymptomName;
                }

                test1.IsUserDefinedSymptom = item.IsUserDefinedSymptom;
                test1.IsSymptomSelected = false;
                _tempSymptomList.Add(test1);
            }
        }

        /// <summary>
        /// Gets the names of all selected symptoms
        /// </summary>
        /// <returns>List containing all selected data</returns>
        private List<string> GetAllSelectedSymptom()
        {
            List<string> allSelectedSymptom = new List<string>();

            foreach (var cbx in SymptomListCollection)
            {
                if (cbx.Item2.IsSelected == true)
                {
                    allSelectedSymptom.Add(cbx.Item1.SymptomName);
                }
            }

            return allSelectedSymptom;
        }

        /// <summary>
        /// Ends the typing of a symptom name: the keyboard is hidden.
        /// </summary>
        private void EndEntryView()
        {
            ViewModelLocator.Resolve<IDependencyService>().Get<IKeyboardHelper>().HideKeyboard();
        }

        /// <summary>
        /// Checks whether the symptom is the one to be deleted
        /// </summary>
        /// <returns>true if the symptom has the id to be deleted</returns>
        private bool IsSymptomToDelete(Tuple<Symptom, SymptomSelected> symptom)
        {
            return symptom.Item1.SymptomId.Equals(SymptomID);
        }
    }
}
