/*
 * Shows the symptom journal's saved entries a page of ten at a time, and reloads whenever the data
 * service reports a change. LoadEntries is the one place the list is rebuilt. It runs on first
 * initialisation, after each LoadMore, and on the main thread for every change event, always
 * keeping the page count reached so far. The subscription taken in the constructor lives until
 * Dispose. Adding an entry only opens a pop-up, chosen by how full the journal is.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal
{
    /// <summary>
    /// The symptom journal: the saved entries, the newest first, a page at a time.
    /// </summary>
    public class SymptomJournalMainViewModel : ViewModelBase
    {
        /// <summary>
        /// The journal keeps at most this many entries; at this count a new entry replaces the oldest.
        /// </summary>
        private const int MaxEntries = 100;

        /// <summary>
        /// Entries added by each LoadMore, and the number shown at first.
        /// </summary>
        private const int PageSize = 10;

        private readonly ISymptomJournalDataService _symptomJournalDataService;

        private readonly IDisposable _dataChangeSubscription;

        private ObservableCollection<SymptomJournalEntry> _symptomJournalEntries = new ObservableCollection<SymptomJournalEntry>();

        /// <summary>
        /// How many entries are shown. It only grows, by PageSize per LoadMore, and it survives the
        /// reloads caused by data changes.
        /// </summary>
        private int _shownEntryCount = PageSize;

        private bool _isNoSymptomVisible;

        private bool _isLoadMoreVisible;

        /// <summary>
        /// The service can be passed in; when it is null, the one registered in
        /// ApplicationContainer is used.
        /// </summary>
        public SymptomJournalMainViewModel(ISymptomJournalDataService symptomJournalDataService = null)
        {
            _symptomJournalDataService = symptomJournalDataService ?? ApplicationContainer.Resolve<ISymptomJournalDataService>();
            // The reload is marshalled to the main thread because it replaces the bound collection
            // and sets bound flags.
            _dataChangeSubscription = _symptomJournalDataService.SymptomJournalDataChangeEvent.Subscribe(_ => v_CrossPlatformService.InvokeOnMainThread(LoadEntries));
            AddSymptomCommand = new Command(AddSymptom);
            LoadMoreCommand = new Command(LoadMore);
            OpenSymptomSummaryCommand = new Command<SymptomJournalEntry>(OpenSymptomSummary);
        }

        public ObservableCollection<SymptomJournalEntry> SymptomJournalEntries
        {
            get => _symptomJournalEntries;
            set => SetProperty(ref _symptomJournalEntries, value);
        }

        public bool IsNoSymptomVisible
        {
            get => _isNoSymptomVisible;
            set => SetProperty(ref _isNoSymptomVisible, value);
        }

        public bool IsLoadMoreVisible
        {
            get => _isLoadMoreVisible;
            set => SetProperty(ref _isLoadMoreVisible, value);
        }

        public ICommand AddSymptomCommand { get; }

        public ICommand LoadMoreCommand { get; }

        public ICommand OpenSymptomSummaryCommand { get; }

        public override Task InitializeAsync(object navigationData)
        {
            LoadEntries();
            return base.InitializeAsync(navigationData);
        }

        /// <summary>
        /// Shows the saved entries, the newest first, as many as the pages loaded so far hold.
        /// </summary>
        private void LoadEntries()
        {
            var entries = _symptomJournalDataService.AllEntries();
            // Reverses the list the service returned, so Take below picks from its far end. With
            // 23 entries and 10 shown, the last 10 the service returned are shown, in reverse
            // order.
            entries.Reverse();
            SymptomJournalEntries = new ObservableCollection<SymptomJournalEntry>(entries.Take(_shownEntryCount));
            IsNoSymptomVisible = entries.Count == 0;
            // The load-more button stays while entries lie past the shown ones. With 23 entries it
            // shows at 10 and 20 shown, and hides at 30.
            IsLoadMoreVisible = entries.Count > _shownEntryCount;
        }

        private void LoadMore()
        {
            _shownEntryCount += PageSize;
            LoadEntries();
        }

        /// <summary>
        /// A new entry starts with the journal's prompt; a full journal first warns that the oldest
        /// entry will go.
        /// </summary>
        private void AddSymptom()
        {
            // TotalEntries at or above MaxEntries, e.g. 100 of 100, opens the warning pop-up
            // instead of the one that leads to the symptom choice. Nothing is added or removed
            // here.
            v_PopUpService.GeneratePopUp(_symptomJournalDataService.TotalEntries >= MaxEntries ? PopUpNames.MaxEntryReachedPopUp : PopUpNames.NavigateToSelectSymptomPopUp);
        }

        private async void OpenSymptomSummary(SymptomJournalEntry entry)
        {
            // Only the entry's Id is passed as navigation data.
            await v_NavigationService.NavigateToAsync<SymptomSummaryViewModel>(entry.Id);
        }

        protected override void Dispose(bool disposing)
        {
            // Ends the change subscription so a disposed model no longer reloads on journal
            // changes.
            _dataChangeSubscription.Dispose();
            base.Dispose(disposing);
        }
    }
}
