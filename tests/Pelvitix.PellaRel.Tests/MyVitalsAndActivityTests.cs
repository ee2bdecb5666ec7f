/*
 * Exercises the vitals and physical activity screens on one shared started app, and also calls the
 * weight service, the range check and the converter directly. The screen is read as lines of the
 * form [n] kind "text", and helpers pull out element numbers by kind or by text, settling the host
 * after each tap. The app's state persists across tests. The constructor therefore restores the
 * cartridge, and tests that change settings or walkthrough status put them back in finally blocks.
 */
using System.Text.RegularExpressions;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Application.Core.ViewModels.PhysicalActivity;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Model.Const;
using Pelvitix.PellaRel.Domain.PatientEngagement.MyVitalsContext.Services;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// My vitals and physical activity, on the app as the phone's host starts it, for the patient of
/// StartedApp signed in.
/// </summary>
public class MyVitalsAndActivityTests : IClassFixture<StartedApp>
{
    /// <summary>
    /// Shared by every test in this class through the xUnit class fixture, so state one test leaves
    /// in the app is seen by the next.
    /// </summary>
    private readonly StartedApp _app;

    public MyVitalsAndActivityTests(StartedApp app)
    {
        _app = app;
        // xUnit builds a new instance for each test. Every test therefore starts with the P-1001
        // Orion cartridge pointing at the fixture's server, even after the test that saves P-404.
        CartridgeRepository.SaveCarelinkCartridgeToRepository(TestApp.Cartridge(DeviceType.Orion, "P-1001", _app.Server.Url));
    }

    /// <summary>
    /// Resolved from the locator on each use rather than held in a field.
    /// </summary>
    private static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

    [Fact]
    public void TheChartsShowADayAWeekAndAMonthAndPageBack()
    {
        var today = DateTime.Now.Date;
        _app.Host.Loop.Run(() =>
        {
            // The signed-in patient's readings of earlier weeks, in the databases the app starts.
            var weights = ViewModelLocator.Resolve<IWeightMeasurementDataService>();
            var bloodPressures = ViewModelLocator.Resolve<IBloodPressureMeasurementDataService>();
            // Each service is started before its first insert.
            weights.StartDatabaseService();
            bloodPressures.StartDatabaseService();
            // Weights lie 9, 8 and 40 days back and blood pressures 8 and 1 day back, all at
            // 08:00. The week and month views thus have readings in earlier periods.
            weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddDays(-9).AddHours(8), Weight = 80 });
            weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddDays(-8).AddHours(8), Weight = 84 });
            weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddDays(-40).AddHours(8), Weight = 78 });
            bloodPressures.InsertEntry(new BloodPressureMeasurementData { MeasurementTime = today.AddDays(-8).AddHours(8), Systolic = 130, Diastolic = 85, Pulse = 70 });
            bloodPressures.InsertEntry(new BloodPressureMeasurementData { MeasurementTime = today.AddDays(-1).AddHours(8), Systolic = 120, Diastolic = 80, Pulse = 65 });
            // The returned true is not used by the test.
            return true;
        });

        Run(() => Navigation.NavigateToAsync<MyVitalsMainPageViewModel>());
        Assert.Contains("Label \"72\"", Screen());

        // Buttons are picked by position in screen order. After the third one, something shows as
        // disabled, and that clears after paging back with the seventh.
        Tap(Buttons()[2]);
        Assert.Contains("disabled", Screen());
        Tap(Buttons()[6]);
        var previousWeek = Screen();
        // IsNumber keeps only whole-number labels, so values such as 81.5 or 120/80 do not enter
        // the compared sequence.
        Assert.Equal(new[] { "70", "94", "82", "75", "140", "60", "80" }, Labels(previousWeek).Where(IsNumber));
        Assert.DoesNotContain("disabled", previousWeek);

        // The fourth button switches the view again, and the same paging button steps back once
        // more.
        Tap(Buttons()[3]);
        Tap(Buttons()[6]);
        Assert.Equal(new[] { "68", "88", "0" }, Labels(Screen()).Where(IsNumber));
    }

    [Fact]
    public void AWeightAndABloodPressureEnteredByHandAreSavedOnceInRange()
    {
        Run(() => Navigation.NavigateToAsync<MyVitalsMainPageViewModel>());
        Tap(Buttons()[4]);
        Assert.IsType<WeightManualEntryViewModel>(_app.Host.CurrentViewModel);
        // The entry scrolls in the row below the navigation bar.
        var page = (Microsoft.Maui.Controls.ContentPage)Navigation.GetCurrentPage();
        // The first ScrollView in the visual tree is taken as the entry's.
        var scrollView = page.GetVisualTreeDescendants().OfType<Microsoft.Maui.Controls.ScrollView>().First();
        Assert.Equal(1, Microsoft.Maui.Controls.Grid.GetRow(scrollView));
        // The header, the entry, the separator and the footer each have their row, and the two pickers their column.
        Assert.Equal(new[] { 0, 2, 3, 1 }, ((Microsoft.Maui.Controls.Grid)scrollView.Content).Children.Select(child => Microsoft.Maui.Controls.Grid.GetRow((Microsoft.Maui.Controls.BindableObject)child)));
        Assert.Equal(new[] { 0, 1 }, page.GetVisualTreeDescendants().OfType<Application.Core.Controls.PickerControl>().Select(picker => Microsoft.Maui.Controls.Grid.GetColumn(picker.Parent)));
        var pickers = Pickers();
        // A weight of 5 is out of range. Saving brings up the kilogram range popup instead of
        // leaving the screen.
        _app.Host.Type(pickers[0], "5");
        Tap(Buttons()[1]);
        Assert.Contains("WeightAllowableRangeKgsPopUpLabel", Screen());
        // Picker numbers read before the popup are reused after it closes, so the test relies on
        // the element numbers staying the same.
        Tap(Index("CommonPopUpButton"));
        _app.Host.Type(pickers[0], "81");
        // 81 and 5 in the two pickers save as 81.5, which the main page then shows.
        _app.Host.Type(pickers[1], "5");
        Tap(Buttons()[1]);
        Tap(Index("CommonPopUpButton"));
        Assert.IsType<MyVitalsMainPageViewModel>(_app.Host.CurrentViewModel);
        Assert.Contains("Label \"81.5\"", Screen());

        Tap(Buttons()[5]);
        pickers = Pickers();
        _app.Host.Type(pickers[0], "120");
        _app.Host.Type(pickers[1], "130");
        Tap(Buttons()[1]);
        // A diastolic of 130 above the systolic 120 is refused with its popup. 80 is then accepted
        // and shown as 120/80.
        Assert.Contains("SystolicAndDiastolicConditionPopUpLabel", Screen());
        Tap(Index("CommonPopUpButton"));
        _app.Host.Type(pickers[1], "80");
        Tap(Buttons()[1]);
        Tap(Index("CommonPopUpButton"));
        Assert.Contains("Label \"120/80\"", Screen());
    }

    [Fact]
    public void TheVitalsSettingsChangeFromKilogramsToPoundsAndRefuseALimitTooHigh()
    {
        // The settings are saved in the shared app, so the finally block puts back default
        // settings for the tests that follow.
        try
        {
            Run(() => Navigation.NavigateToAsync<VitalsSettingsViewModel>());
            var entries = Entries();
            // 60 in the second entry is refused while the unit is kilograms.
            _app.Host.Type(entries[1], "60");
            Tap(Buttons().Last());
            Assert.Contains("InvalidVitalsSettingsKgsPopUpLabel", Screen());
            Tap(Index("CommonPopUpButton"));

            // The element just before the LbsLabel line is tapped to choose pounds. An entry then
            // reads 5, the weekly limit saved below.
            Tap(Index("LbsLabel") - 1);
            Assert.Contains("Entry \"5\"", Screen());
            _app.Host.Type(entries[0], "4");
            Tap(Buttons().Last());
            Tap(Index("CommonPopUpButton"));

            var saved = MyVitalsSettingsService.GetMyVitalsSettings();
            // The save keeps pounds with a daily limit of 4 and a weekly limit of 5, and leaves
            // the settings screen.
            Assert.Equal((MyVitalsConstants.LbsLabel, 4f, 5f), (saved.VitalsWeightUnit, saved.WeightThresholdPerDay, saved.WeightThresholdPerWeek));
            Assert.IsNotType<VitalsSettingsViewModel>(_app.Host.CurrentViewModel);
        }
        finally
        {
            MyVitalsSettingsService.SaveMyVitalsSettings(new MyVitalsSettings());
        }
    }

    [Fact]
    public void PhysicalActivityShowsTheWalkthroughOnceThenTheDayWeekAndMonthFromTheServer()
    {
        Run(() => Navigation.NavigateToAsync<PhysicalActivityMainPageViewModel>());
        Assert.IsType<PhysicalActivityOnBoardingViewModel>(_app.Host.CurrentViewModel);
        // Three taps on the first button step through the walkthrough.
        for (var step = 0; step < 3; step++)
        {
            Tap(Buttons()[0]);
        }

        Assert.IsType<PhysicalActivityMainPageViewModel>(_app.Host.CurrentViewModel);
        Assert.Contains("2CommonSingleSpace18", Screen());
        Tap(Index("DayTabTitle"));
        Assert.Contains("3CommonSingleSpace5", Screen());
        Assert.Contains("CommonPlusSymbol45:00", Screen());
        Assert.Contains("PhysicalActivity_DailyChangeStatus_Increase", Screen());
        // The element two after the day tab title is tapped, and the screen shows again what it
        // showed before the day tab.
        Tap(Index("DayTabTitle") + 2);
        Assert.Contains("2CommonSingleSpace18", Screen());

        // Opening again skips the walkthrough, so it is shown once.
        Run(() => Navigation.NavigateToAsync<PhysicalActivityMainPageViewModel>());
        Assert.IsType<PhysicalActivityMainPageViewModel>(_app.Host.CurrentViewModel);
    }

    [Fact]
    public void PhysicalActivityReportsTheErrorOfAServerThatDoesNotKnowThePatient()
    {
        CartridgeRepository.SaveCarelinkCartridgeToRepository(TestApp.Cartridge(DeviceType.Orion, "P-404", _app.Server.Url));
        var onboarding = ViewModelLocator.Resolve<IOnboardingStatusProvider>();
        var walkthrough = onboarding.GetOnboardingStatus(OnboardingWorkflow.PhysicalActivity);
        // The walkthrough is marked done so the main page opens directly. The earlier status is
        // restored afterwards because the app is shared.
        onboarding.SetOnboardingStatus(OnboardingWorkflow.PhysicalActivity, OnboardingStatus.Completed);
        try
        {
            Run(() => Navigation.NavigateToAsync<PhysicalActivityMainPageViewModel>());

            var activity = Assert.IsType<PhysicalActivityMainPageViewModel>(_app.Host.CurrentViewModel);
            Assert.Equal(PopUpNames.SystemTemporarilyUnavailablePopUp, activity.GetPopupNamesSelectedWithError());
            // The page must not be left busy after the failed load.
            Assert.False(activity.IsBusy);
        }
        finally
        {
            onboarding.SetOnboardingStatus(OnboardingWorkflow.PhysicalActivity, walkthrough);
        }
    }

    /// <summary>
    /// Kilograms allow 300 but not 9.9, and pounds allow 661 but neither 21.9 nor 661.1, so each
    /// unit has a lower and an upper bound.
    /// </summary>
    [Theory]
    [InlineData(9.9f, true, false)]
    [InlineData(300f, true, true)]
    [InlineData(21.9f, false, false)]
    [InlineData(661f, false, true)]
    [InlineData(661.1f, false, false)]
    public void AWeightMustBeInTheRangeOfItsUnit(float weight, bool isKgs, bool allowed)
    {
        Assert.Equal(allowed, WeightManualEntryViewModel.IsWeightInRange(weight, isKgs));
    }

    [Fact]
    public void WeightsAreKeptInKilogramsAndComeBackInTheSettingsUnitWithTheirVariancesAgainstItsLimits()
    {
        // Built directly on a repository from TestApp.NewRepositoryFactory rather than resolved
        // from the app.
        var weights = new WeightMeasurementDataService(TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.DomainContext));
        weights.StartDatabaseService();
        var today = DateTime.Now.Date;
        weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddDays(-7), Weight = 80f });
        weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddDays(-1), Weight = 81f });
        // Two readings today, 90 at 07:00 and 82 at 09:00. The day's entry reports 82, the later
        // one.
        weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddHours(7), Weight = 90f });
        weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddHours(9), Weight = 82f });
        weights.InsertEntry(new WeightMeasurementData { MeasurementTime = today.AddMonths(-15), Weight = 70f });

        var inKgs = weights.FetchEntryWithVariance(today, today).Single();
        // Against 81 yesterday and 80 a week ago, 82 gives +1.0 and +2.0, both normal under
        // default settings.
        Assert.Equal((82f, "+1.0", StatisticalFlag.IdealOrNormal, "+2.0", StatisticalFlag.IdealOrNormal), (inKgs.WeightAsPerSettings.Value, inKgs.VarianceSinceYesterday, inKgs.VarianceYesterdayStatus, inKgs.VarianceSinceLastWeek, inKgs.VarianceLastWeekStatus));

        weights.UpdateMyVitalsSettings(new MyVitalsSettings { VitalsWeightUnit = MyVitalsConstants.LbsLabel, WeightThresholdPerDay = 2, WeightThresholdPerWeek = 4 });
        var inLbs = weights.FetchEntryWithVariance(today, today).Single();
        // In pounds with limits of 2 per day and 4 per week, 82 kg is 180.8 lb. The variances
        // become +2.2 and +4.4, each above its limit and so flagged significantly high.
        Assert.Equal((180.8f, "+2.2", StatisticalFlag.SignificantlyHigh, "+4.4", StatisticalFlag.SignificantlyHigh), (inLbs.WeightAsPerSettings.Value, inLbs.VarianceSinceYesterday, inLbs.VarianceYesterdayStatus, inLbs.VarianceSinceLastWeek, inLbs.VarianceLastWeekStatus));
        // The reading from a week back has none on the day before it, so its yesterday status is
        // None.
        Assert.Equal(StatisticalFlag.None, weights.FetchEntryWithVariance(today.AddDays(-7), today.AddDays(-7)).Single().VarianceYesterdayStatus);

        // Removing data older than fourteen months drops the 15-month-old reading, so the earliest
        // left is the one from a week ago.
        weights.Remove14MonthsOldData(today);
        Assert.Equal(today.AddDays(-7), weights.FetchFirstEntryDate());
    }

    [Fact]
    public void LimitsConvertBetweenKilogramsAndPoundsAndShowRoundedWithinTheirMaximum()
    {
        // 3 kg is about 6.61 lb, checked to two decimals. Converting back gives 3, checked to six
        // decimals.
        Assert.Equal(6.61, WeightConverter.ConvertKgstoLbs(3), 2);
        Assert.Equal(3, WeightConverter.ConvertLbstoKgs(WeightConverter.ConvertKgstoLbs(3)), 6);
        // With true, the value shows one decimal (1.26 becomes 1.3). With false, it shows a whole
        // number (6.61 becomes 7). Here, 45.5 against a maximum of 45 shows 45.
        Assert.Equal("1.3", WeightConverter.GetConvertedValueForKgsAndLbs(1.26, true, 45));
        Assert.Equal("7", WeightConverter.GetConvertedValueForKgsAndLbs(6.61, false, 99));
        Assert.Equal("45", WeightConverter.GetConvertedValueForKgsAndLbs(45.5, true, 45));
    }

    /// <summary>
    /// Only strings of digits match; decimals, signs and slashes do not.
    /// </summary>
    private static bool IsNumber(string text) => Regex.IsMatch(text, "^[0-9]+$");

    private string Screen() => _app.Host.Screen();

    /// <summary>
    /// Takes the text of each [n] Label "..." line. The greedy match runs to the last quote on the
    /// line.
    /// </summary>
    private static IEnumerable<string> Labels(string screen) =>
        screen.Split(Environment.NewLine).Select(line => Regex.Match(line, "^\\[\\d+\\] Label \"(.*)\"")).Where(match => match.Success).Select(match => match.Groups[1].Value);

    /// <summary>
    /// The kind is a regular expression matched right after the [n] prefix. Numbers come back in
    /// screen order, so Buttons()[2] is the third button on screen.
    /// </summary>
    private List<int> Indexes(string kind) =>
        Screen().Split(Environment.NewLine).Select(line => Regex.Match(line, "^\\[(\\d+)\\] " + kind)).Where(match => match.Success).Select(match => int.Parse(match.Groups[1].Value)).ToList();

    private List<int> Buttons() => Indexes("Button");

    private List<int> Pickers() => Indexes("Picker");

    private List<int> Entries() => Indexes("Entry");

    /// <summary>
    /// Matches the text, escaped so it is literal, anywhere after the number and takes the first
    /// such element. First throws when the text is not on screen.
    /// </summary>
    private int Index(string text) => Indexes(".*" + Regex.Escape(text)).First();

    /// <summary>
    /// Taps the element with that number and settles the host before the next read.
    /// </summary>
    private void Tap(int number)
    {
        _app.Host.Tap(number);
        _app.Host.Settle(5);
    }

    /// <summary>
    /// Navigation goes through TestApp.Run on the shared host, with the same 5 that Tap passes to
    /// Settle.
    /// </summary>
    private void Run(Func<Task> navigation) => TestApp.Run(_app.Host, navigation, 5);
}
