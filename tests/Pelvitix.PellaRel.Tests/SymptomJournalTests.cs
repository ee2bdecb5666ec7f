/*
 * Exercises the symptom journal through the screen text of a host phone, and tests the journal's
 * data services on their own. Each UI test starts a phone in a new folder, usually signed in as
 * P-1001 on the class fixture's server, and navigates to the journal's main page. It then taps and
 * types by finding lines in host.Screen(), where tappable lines begin with a bracketed element
 * number. Seed inserts entries through the journal data service and raises its change event so the
 * open page picks them up. Tap, Type, Index and Numbers are internal so the other test classes
 * reuse them.
 */
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournalContext.Services;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Common.Constants;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.Stubs.Host;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The journal's jobs: each test starts the app on a phone of its own, against the stand-in server
/// of the started app, with a signed-in patient, and opens the journal as the dashboard would.
/// </summary>
public class SymptomJournalTests : IClassFixture<StartedApp>
{
    /// <summary>
    /// These are resource keys and screen texts found on the screen. NoButtonText matches buttons
    /// shown with empty text, so the occurrence argument tells them apart.
    /// </summary>
    private const string Continue = "Patient_Symptom_Journal_Finish_Continue";
    private const string SavedOk = "SymptomMarking_Popup_Warning_OkButton";
    private const string NoButtonText = "Button \"\"";

    private readonly StartedApp _app;

    public SymptomJournalTests(StartedApp app)
    {
        _app = app;
    }

    private static ISymptomJournalDataService Journal => ViewModelLocator.Resolve<ISymptomJournalDataService>();

    [Fact]
    public void TheJournalShowsNoSymptomsWhenEmptyThenTheEntriesNewestFirstAPageAtATime()
    {
        // A new folder means an empty journal, so the no-symptom view shows and no entry rows do.
        var host = OpenJournal(StartPhone(TestApp.NewFolder()));
        var journal = Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);
        Assert.True(journal.IsNoSymptomVisible);
        Assert.DoesNotContain("Grid (tap)", host.Screen());

        Seed(12);
        host.Settle(5);
        Assert.False(journal.IsNoSymptomVisible);
        // A page holds ten entries. With ids 1 to 12 seeded oldest first, the first page shows ids
        // 12 down to 3, newest first.
        Assert.Equal(10, Count(host.Screen(), "Grid (tap)"));
        Assert.Equal(Enumerable.Range(3, 10).Reverse(), journal.SymptomJournalEntries.Select(entry => entry.Id));

        // The last empty-text button loads the remaining two rows, and with nothing left it hides
        // itself.
        Tap(host, NoButtonText, -1);
        Assert.Equal(12, Count(host.Screen(), "Grid (tap)"));
        Assert.False(journal.IsLoadMoreVisible);

        // The third row from the top is id 10, because the list starts 12, 11, 10.
        Tap(host, "Grid (tap)", 3);
        var summary = Assert.IsType<SymptomSummaryViewModel>(host.CurrentViewModel);
        Assert.Equal("note 10", summary.AdditionalNote);
    }

    [Fact]
    public void AnEntryWithPickedAndCustomSymptomsIsSavedAndStaysAfterARestart()
    {
        var folder = TestApp.NewFolder();
        var host = OpenJournal(StartPhone(folder));

        AddEntry(host, new[] { "Nausea" }, "Headache", "after lunch");

        Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);
        Assert.Equal(1, Count(host.Screen(), "Grid (tap)"));
        var entry = Assert.Single(Journal.AllEntries());
        // The stored JSON lists Headache before Nausea, though Nausea was picked first.
        Assert.Equal("[\"Headache\",\"Nausea\"]", entry.SymptomsJson);
        Assert.Equal("after lunch", entry.AdditionalNotes);

        // A restart on the same folder, passing no cartridge, still shows the entry, so the entry
        // is kept in that folder.
        host = OpenJournal(StartPhone(folder, signIn: false));
        Tap(host, "Grid (tap)");
        Assert.Contains("Label \"after lunch\"", host.Screen());
        // The summary joins the symptom names with \r\n.
        Assert.Equal("Headache\r\nNausea", Assert.IsType<SymptomSummaryViewModel>(host.CurrentViewModel).SelectedSymptomList);
    }

    [Fact]
    public void CancelAsksFirstOnEitherStepAndDiscardSavesNothing()
    {
        var host = OpenJournal(StartPhone(TestApp.NewFolder()));
        // Going back from the first step, before anything is picked, returns straight to the
        // journal.
        Tap(host, NoButtonText);
        Tap(host, Continue);
        host.Back();
        host.Settle(5);
        Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);

        Tap(host, NoButtonText);
        Tap(host, Continue);
        PickSymptom(host, "Nausea");
        // Once a symptom is picked, Back asks first. The cancel-modification answer keeps the user
        // on the selection step and closes the question.
        host.Back();
        host.Settle(5);
        Tap(host, "MyVitals_cancelModification_Button_Text_Replaced");
        Assert.IsType<SelectSymptomsViewModel>(host.CurrentViewModel);
        Assert.DoesNotContain("MyVitals_discard_And_Return_Button", host.Screen());

        host.Back();
        host.Settle(5);
        Tap(host, "MyVitals_discard_And_Return_Button");
        Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);

        Tap(host, NoButtonText);
        Tap(host, Continue);
        PickSymptom(host, "Nausea");
        Tap(host, NoButtonText, -1);
        Tap(host, NoButtonText, -1);
        var detail = Assert.IsType<AddSymptomDetailViewModel>(host.CurrentViewModel);
        // The first two time options are skipped by this check, and every later option carries
        // TodString as its value.
        Assert.All(detail.SymptomTimeOptions.Skip(2), option => Assert.Equal("TodString", option.Value));
        Tap(host, "MyVitals_discard_And_Return_Button");

        Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);
        Assert.Empty(Journal.AllEntries());
        // Discarding saves nothing and leaves no popup behind.
        Assert.False(ViewModelLocator.Resolve<IPopUpService>().IsPopUpVisible());
    }

    [Fact]
    public void BrowsingGoesToThePreviousAndNextEntryAndDeleteRemovesTheEntryShown()
    {
        var host = OpenJournal(StartPhone(TestApp.NewFolder()));
        Seed(3);
        host.Settle(5);

        // The second of three rows is id 2, which has both an older and a newer entry, so no
        // browse button is disabled.
        Tap(host, "Grid (tap)", 2);
        var summary = Assert.IsType<SymptomSummaryViewModel>(host.CurrentViewModel);
        Assert.Equal("note 2", summary.AdditionalNote);
        Assert.DoesNotContain("disabled", host.Screen());

        // The last button moves to the newer entry. At id 3, the newest, the screen's last line
        // shows that button disabled.
        Tap(host, "Button", -1);
        Assert.Equal("note 3", summary.AdditionalNote);
        Assert.EndsWith("disabled", host.Screen());
        // Two taps on the button before last step back from id 3 to id 1.
        Tap(host, "Button", -2);
        Tap(host, "Button", -2);
        Assert.Equal("note 1", summary.AdditionalNote);
        Assert.Contains("Label \"note 1\"", host.Screen());

        // The third button from the end asks before deleting. Stay keeps all three entries, and
        // Close removes id 1, the entry shown.
        Tap(host, "Button", -3);
        Tap(host, "Right_Action_Stay");
        Assert.Equal(3, Journal.TotalEntries);
        Tap(host, "Button", -3);
        Tap(host, "Patient_Symptom_Journal_Close");

        Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);
        Assert.Equal(new[] { 2, 3 }, Journal.AllEntries().Select(entry => entry.Id));
        Assert.Equal(2, Count(host.Screen(), "Grid (tap)"));
    }

    [Fact]
    public void AFullJournalWarnsFirstAndTheNewEntryReplacesTheOldest()
    {
        var host = OpenJournal(StartPhone(TestApp.NewFolder()));
        Seed(100);
        host.Settle(5);

        Tap(host, NoButtonText);
        Tap(host, NoButtonText, -1);
        Assert.False(ViewModelLocator.Resolve<IPopUpService>().IsPopUpVisible());

        // The popup appears on this tap, with 100 entries already saved.
        Tap(host, NoButtonText);
        Assert.Equal(PopUpNames.MaxEntryReachedPopUp, ViewModelLocator.Resolve<IPopUpService>().GetCurrentPopup());
        Tap(host, NoButtonText, -2);
        Tap(host, Continue);
        Tap(host, NoButtonText, -1);
        // With nothing picked, the detail step shows None for the symptoms.
        Assert.Contains("Label \"None\"", host.Screen());
        Tap(host, NoButtonText, -2);
        Tap(host, SavedOk);

        var entries = Journal.AllEntries();
        Assert.Equal(100, entries.Count);
        // The new entry, id 101 with an empty symptom list, replaces id 1, the oldest, so the
        // count stays at 100.
        Assert.Equal(2, entries[0].Id);
        Assert.Equal(101, entries[^1].Id);
        Assert.Equal("[]", entries[^1].SymptomsJson);
    }

    [Fact]
    public void ACustomSymptomNeedsANameStaysForLaterEntriesAndGoesOnlyAfterTheWarning()
    {
        var host = OpenJournal(StartPhone(TestApp.NewFolder()));
        Tap(host, NoButtonText);
        Tap(host, Continue);
        var select = Assert.IsType<SelectSymptomsViewModel>(host.CurrentViewModel);
        // There are no custom symptoms yet, so no delete buttons are shown.
        Assert.Equal(0, Count(host.Screen(), "Button [File: ]"));

        // The last row opens the name entry. Running the insert command with no name typed leaves
        // the list at its four symptoms.
        Tap(host, "Grid (tap)", -1);
        Assert.Equal(1, Count(host.Screen(), NoButtonText));
        select.InsertCustomOptionCommand.Execute(null);
        Assert.Equal(4, select.SymptomListCollection.Count);

        AddCustomSymptom(host, "Headache");
        AddCustomSymptom(host, "Cough");
        // Custom symptoms go to the top of the list, newest first, with ids 6 for Cough and 5 for
        // Headache. The one just added is selected.
        Assert.Equal(new[] { "Cough", "Headache", "Nausea" }, select.SymptomListCollection.Take(3).Select(symptom => symptom.Item1.SymptomName));
        Assert.Equal(new[] { 6, 5 }, select.SymptomListCollection.Take(2).Select(symptom => symptom.Item1.SymptomId));
        Assert.True(select.SymptomListCollection[0].Item2.IsSelected);
        Assert.Equal(2, Count(host.Screen(), "Button [File: ]"));

        // A new selection view model still lists both custom symptoms, for later entries, and none
        // of them is selected.
        var next = new SelectSymptomsViewModel();
        Assert.Equal(new[] { "Cough", "Headache" }, next.SymptomListCollection.Where(symptom => symptom.Item1.IsUserDefinedSymptom).Select(symptom => symptom.Item1.SymptomName).OrderBy(name => name));
        Assert.All(next.SymptomListCollection, symptom => Assert.False(symptom.Item2.IsSelected));

        // The second delete button belongs to Headache. Stay keeps it, and the Discard answer
        // removes it.
        Tap(host, "Button [File: ]", 2);
        Tap(host, "Right_Action_Stay");
        Assert.Contains("Label \"Headache\"", host.Screen());
        Tap(host, "Button [File: ]", 2);
        Tap(host, "Patient_Symptom_Journal_Finish_Discard");

        Assert.DoesNotContain("Label \"Headache\"", host.Screen());
        Tap(host, "Button []");
        Assert.DoesNotContain("Button []", host.Screen());
        Assert.Contains("Entry", host.Screen());
        // In storage, only Cough is left as a user-defined symptom.
        Assert.Equal(new[] { "Cough" }, ViewModelLocator.Resolve<ISymptomDataService>().AllEntries().Where(symptom => symptom.IsUserDefinedSymptom).Select(symptom => symptom.SymptomName));
    }

    [Fact]
    public void NotesOverTheLimitAreRefusedAndCutAtThreeHundredCharacters()
    {
        var host = OpenJournal(StartPhone(TestApp.NewFolder()));
        Tap(host, NoButtonText);
        Tap(host, Continue);
        PickSymptom(host, "Nausea");
        Tap(host, NoButtonText, -1);
        Assert.DoesNotContain("SymptomJournalEntryError", host.Screen());

        // 251 characters are over the limit, so the error shows and saving stores nothing. 320
        // characters are cut to 300 in the note.
        Type(host, "Editor", new string('a', 251));
        Assert.Contains("Label \"SymptomJournalEntryError\"", host.Screen());
        Tap(host, NoButtonText, -2);
        Assert.DoesNotContain(SavedOk, host.Screen());
        Assert.Empty(Journal.AllEntries());

        Type(host, "Editor", new string('a', 320));
        Assert.Equal(300, Assert.IsType<AddSymptomDetailViewModel>(host.CurrentViewModel).AdditionalNote.Length);

        Type(host, "Editor", "fine");
        Tap(host, NoButtonText, -2);
        Tap(host, SavedOk);
        Assert.Equal("fine", Assert.Single(Journal.AllEntries()).AdditionalNotes);
    }

    [Fact]
    public void TheDataServicesStepThroughEntriesInSavedOrderAndSeedThePredefinedSymptomsOnce()
    {
        // An empty journal has no first entry, and GetNextEntry returns the FetchEntryFailed code
        // as an int.
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.DomainContext);
        var journal = new SymptomJournalDataService(repository);
        journal.StartDatabaseService();
        Assert.Null(journal.GetFirstEntry());
        Assert.Equal((int)ErrorCodes.FetchEntryFailed, journal.GetNextEntry(1));

        journal.InsertEntry(new SymptomJournalEntry { Id = 7, Timestamp = new DateTime(2026, 3, 1) });
        journal.InsertEntry(new SymptomJournalEntry { Id = 3, Timestamp = new DateTime(2026, 3, 2) });
        journal.InsertEntry(new SymptomJournalEntry { Id = 5, Timestamp = new DateTime(2026, 3, 3) });

        // Entries are walked in the order they were saved, 7, 3, 5, not by id. At either end the
        // result is FetchEntryFailed. The timestamps rise in the same order.
        Assert.Equal(7, journal.GetFirstEntry().Id);
        Assert.Equal(3, journal.GetNextEntry(7));
        Assert.Equal(5, journal.GetNextEntry(3));
        Assert.Equal((int)ErrorCodes.FetchEntryFailed, journal.GetNextEntry(5));
        Assert.Equal(3, journal.GetPreviousEntry(5));
        Assert.Equal((int)ErrorCodes.FetchEntryFailed, journal.GetPreviousEntry(7));
        Assert.True(journal.DeleteEntry(new SymptomJournalEntry { Id = 3 }));
        // A second delete of id 3 returns false, and id 7's next entry is then 5.
        Assert.False(journal.DeleteEntry(new SymptomJournalEntry { Id = 3 }));
        Assert.Equal(5, journal.GetNextEntry(7));
        Assert.Equal(2, journal.TotalEntries);

        var symptoms = new SymptomDataService(repository);
        symptoms.StartDatabaseService();
        // Starting the service twice still leaves only the four predefined symptoms, and none of
        // them is user-defined.
        symptoms.StartDatabaseService();
        Assert.Equal(new[] { "Nausea", "SensitivityToLight", "BlurredVision", "SensitivityToSound" }, symptoms.AllEntries().Select(symptom => symptom.SymptomName));
        Assert.All(symptoms.AllEntries(), symptom => Assert.False(symptom.IsUserDefinedSymptom));
    }

    /// <summary>
    /// With signIn false no cartridge is passed, so the phone starts with whatever the folder
    /// already holds.
    /// </summary>
    private PhoneHost StartPhone(string folder, bool signIn = true) => TestApp.StartPhone(folder, signIn ? TestApp.Cartridge(DeviceType.Orion, "P-1001", _app.Server.Url) : null);

    private static PhoneHost OpenJournal(PhoneHost host)
    {
        // Opens the journal as the dashboard would, on the host's loop, and returns the host so
        // calls can be chained.
        TestApp.Run(host, () => ViewModelLocator.Resolve<INavigationService>().NavigateToAsync<SymptomJournalMainViewModel>(), 5);
        return host;
    }

    /// <summary>
    /// Entries saved one day apart, the oldest first, with ids from 1.
    /// </summary>
    private static void Seed(int count)
    {
        // For a count of 12, id 1 is dated 11 days back and id 12 is dated now. The change event
        // lets an open journal page pick up the inserts.
        for (var id = 1; id <= count; id++)
        {
            Journal.InsertEntry(new SymptomJournalEntry { Id = id, Timestamp = DateTime.Now.AddDays(id - count), ApproximateSymptomTime = DateTime.Now.AddDays(id - count), SymptomsJson = "[\"Nausea\"]", AdditionalNotes = "note " + id, SymptomTimeId = 1 });
        }

        Journal.SymptomJournalDataChangeEvent.OnNext(true);
    }

    private static void AddEntry(PhoneHost host, string[] symptoms, string customSymptom, string notes)
    {
        Tap(host, NoButtonText);
        Tap(host, Continue);
        foreach (var symptom in symptoms)
        {
            PickSymptom(host, symptom);
        }

        AddCustomSymptom(host, customSymptom);
        // The last empty-text button moves to the detail step. There, the second-to-last one
        // saves, and SavedOk closes the confirmation.
        Tap(host, NoButtonText, -1);
        Type(host, "Editor", notes);
        Tap(host, NoButtonText, -2);
        Tap(host, SavedOk);
    }

    private static void PickSymptom(PhoneHost host, string symptom)
    {
        // The row that holds the symptom's name is the last tappable element before it.
        var screen = host.Screen();
        var label = Index(screen, $"Label \"{symptom}\"", 1);
        // Index with 1 finds the first label with the symptom's name, and Last picks the greatest
        // tappable number below it.
        host.Tap(Numbers(screen, "(tap)").Last(number => number < label));
        host.Settle(5);
    }

    /// <summary>
    /// Opens the symptom name entry when it is closed, types the name and adds it.
    /// </summary>
    private static void AddCustomSymptom(PhoneHost host, string name)
    {
        // A "Button []" on the screen means the name entry is already open; otherwise the last row
        // opens it.
        if (!host.Screen().Contains("Button []"))
        {
            Tap(host, "Grid (tap)", -1);
        }

        var entry = Index(host.Screen(), "Entry", -1);
        host.Type(entry, name);
        host.Settle(5);
        // The button that adds the typed name is the element numbered right after the last Entry.
        host.Tap(entry + 1);
        host.Settle(5);
    }

    internal static void Tap(PhoneHost host, string text, int occurrence = 1)
    {
        host.Tap(Index(host.Screen(), text, occurrence));
        host.Settle(5);
    }

    internal static void Type(PhoneHost host, string element, string text)
    {
        host.Type(Index(host.Screen(), element, 1), text);
        host.Settle(5);
    }

    /// <summary>
    /// The number of the element whose line on the screen holds the text: the first, second, ...
    /// or, counted from the end, the last (-1), the one before (-2), ...
    /// </summary>
    internal static int Index(string screen, string text, int occurrence)
    {
        var numbers = Numbers(screen, text);
        // Occurrence 2 reads numbers[1], and -1 reads numbers[^1], the last. Occurrence 0 would
        // read numbers[^0], which throws.
        return occurrence > 0 ? numbers[occurrence - 1] : numbers[^-occurrence];
    }

    /// <summary>
    /// Only lines that start with '[' count, and the number is the text between '[' and the first
    /// ']'. For example, "[7] Grid (tap)" gives 7.
    /// </summary>
    internal static List<int> Numbers(string screen, string text) => screen.Split(Environment.NewLine).Where(line => line.StartsWith('[') && line.Contains(text)).Select(line => int.Parse(line[1..line.IndexOf(']')])).ToList();

    /// <summary>
    /// Counts every line that holds the text, numbered or not.
    /// </summary>
    private static int Count(string screen, string text) => screen.Split(Environment.NewLine).Count(line => line.Contains(text));
}
