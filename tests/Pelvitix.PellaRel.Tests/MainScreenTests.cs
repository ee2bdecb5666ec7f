using System.Globalization;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService;
using Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService.ConnectionStatus;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Application.Core.ViewModels.Notifications;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Transmission;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Application.Core.ViewModels.TellMeMorePage;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices.ConnectionStatusConfigs;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.Stubs.Host;
using static Pelvitix.PellaRel.Tests.MessagesAndEducationTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The signed-in patient's main screen on the phone's host: the tabs and the menu, the home's
/// connection status, the transmission sheets, the dashboard's tiles, the notification cards and
/// the walkthroughs.
/// </summary>
public class MainScreenTests
{
    /// <summary>
    /// Two menu items and four dashboard tiles, each listed in DisplayIndex order. The
    /// FeatureResource entry ties tile_symptom to the Boston_Scientific_LINQII device type, and the
    /// dashboard test relies on that when it switches to Orion and expects the tile to go.
    /// </summary>
    private const string FeatureConfiguration = """
        { "NavigationItems": { "ItemsVersion": "1",
            "MenuItems": [ { "ID": "HomeView", "DisplayIndex": 1, "TextKey": "menu_home", "IconPath": "menu_home.png", "Context": [4] },
                           { "ID": "AboutView", "DisplayIndex": 2, "TextKey": "menu_about", "IconPath": "menu_about.png", "Context": [1, 4] } ],
            "DashboardItems": [ { "ID": "SendATransmission", "DisplayIndex": 1, "TextKey": "tile_send_transmission", "IconPath": "tile_transmission.png" },
                                { "ID": "SymptomMarkingOption", "DisplayIndex": 2, "TextKey": "tile_symptom", "IconPath": "tile_symptom.png" },
                                { "ID": "VitalSigns", "DisplayIndex": 3, "TextKey": "tile_my_vitals", "IconPath": "tile_vitals.png" },
                                { "ID": "SymptomJournal", "DisplayIndex": 4, "TextKey": "tile_symptom_journal", "IconPath": "tile_journal.png" } ] },
          "FeatureResource": { "Version": "1", "FeatureId": { "tile_symptom": [ { "Value": "tile_symptom", "DeviceType": ["Boston_Scientific_LINQII"] } ] } } }
        """;

    /// <summary>
    /// Resolved anew on each read, so a read after another StartSignedInAsync gets whatever the
    /// locator holds at that moment.
    /// </summary>
    private static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

    /// <summary>
    /// Also resolved on each read; tests change the stored account through it between launches and
    /// between evaluations.
    /// </summary>
    private static UserAccountState Account => ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState;

    /// <summary>
    /// Builds a JSON array of notifications 1 and 3 with the "Generic" type text replaced by the
    /// given type. For example, "DismissibleCard" gives two dismissible cards, which the tests then
    /// see titled Notice 1 and Notice 3.
    /// </summary>
    private static string Notifications(string type) => "[" + AppNotificationTests.Notification(1).Replace("\"Generic\"", $"\"{type}\"") + "," + AppNotificationTests.Notification(3).Replace("\"Generic\"", $"\"{type}\"") + "]";

    /// <summary>
    /// Each transmission entry is an object with DaysAgo and an optional Hour. Notifications and
    /// messages default to empty arrays, so most tests start with no cards and an empty inbox.
    /// </summary>
    private static Task<ServerFixture> StartServerAsync(string transmissions, string notifications = "[]", string messages = "[]") => ServerFixture.StartAsync(
        PatientData.Patient(transmissions, messages), ("featureconfiguration.json", FeatureConfiguration), ("notifications.json", notifications));

    /// <summary>
    /// The phone started on the data folder with the patient signed in, the terms of use and the
    /// privacy statement agreed; the walkthroughs are seen unless asked for.
    /// </summary>
    internal static async Task<PhoneHost> StartSignedInAsync(ServerFixture server, string folder, bool walkthroughsSeen = true)
    {
        var host = PhoneHost.Start(folder);
        // On a new folder the null-conditional chain yields null, which differs from the URL, so
        // the first start signs in. A folder already signed in against this server skips the whole
        // block, and any change a test made to the stored account survives the relaunch.
        if (CartridgeRepository.GetCarelinkCartridgeFromRepository()?.CareLinkIdentity?.MLifeBaseUrl != server.Url)
        {
            await PatientData.SignInAsync(server.Url);
            // The app's own version is stored as the agreed version of both the terms and the
            // privacy statement, so both count as agreed for this build. Storing another value, as
            // one test does with "0.9", makes the app ask again.
            var version = ViewModelLocator.Resolve<ICrossPlatformService>().GetAppVersionInfo();
            await Account.UpdateTermsOfServiceAgreedVersion(version);
            await Account.UpdatePrivacyStatementAgreedVersion(version);
            await Account.UpdatePushPermissionRequested(true);
            await Account.UpdateIsUserAccountNameConfirmed(true);
            await Account.UpdateIsPatientEnrolled(true);
            // As the privacy statement's agreement does, the feature configuration is downloaded.
            ViewModelLocator.Resolve<IFeatureConfigurationService>().ResetLastUpdatedTime();
            await ViewModelLocator.Resolve<IFeatureConfigurationService>().SynchronizeFeatureConfigurationAsync();
            // The walkthrough statuses are only set on a first sign-in. With walkthroughsSeen
            // false they are left as the app has them, which is what lets the walkthrough test see
            // the onboarding view models.
            if (walkthroughsSeen)
            {
                ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.HomeScreen, OnboardingStatus.Completed);
                ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.DashboardScreen, OnboardingStatus.Completed);
                ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Messages, OnboardingStatus.Completed);
            }
        }

        // Loading starts only after the account state above is stored, so the launch flow reads
        // the agreements, flags and walkthrough statuses already in place; Settle lets it finish
        // before the host is returned.
        host.StartLoading();
        host.Settle();
        return host;
    }

    /// <summary>
    /// Taps the onboarding control the given number of times, one tap per step; zero taps nothing.
    /// </summary>
    private static void TapOnboardingGuide(PhoneHost host, int times)
    {
        for (var step = 0; step < times; step++)
        {
            Tap(host, "OnBoardingControl (tap)");
        }
    }

    [Fact]
    public async Task TheMainScreenHasTheHomeAndDashboardTabsTheMenuOfThePatientAndBackLeavesTheApp()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);
        Assert.Contains("Tab HomePage (selected)", host.Screen());

        Tap(host, "Tab DashboardPage");
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);

        Tap(host, "(DashboardMenuButton)");
        Assert.Contains("(menu open)", host.Screen());
        // The labels come out in the configuration's DisplayIndex order. Split('"')[1] takes the
        // text between the first pair of quotes on each line.
        Assert.Equal(new[] { "menu_home", "menu_about" }, Lines(host).Where(line => line.Contains("Label \"menu_")).Select(line => line.Split('"')[1]));
        // Tapping the grid closes the menu and leaves the home tab selected.
        Tap(host, "Grid (tap)");
        Assert.DoesNotContain("(menu open)", host.Screen());
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);

        // Back on the home sends the app to the background instead of moving to another page, and
        // resuming brings the same page back.
        host.Back();
        host.Settle();
        Assert.Contains("== HomePage (in the background)", host.Screen());
        host.Resume();
        host.Settle();
        // The newline after the title rules out the "(in the background)" suffix that was asserted
        // before.
        Assert.Contains("== HomePage" + Environment.NewLine, host.Screen());

        // A screen may ask for the dashboard tab.
        TestApp.Run(host, () => Navigation.ReInitializeAsync<MainTabbedPageViewModel>(MainTabbedPageTab.Dashboard));
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheHomesBannerTellsOfAnUnreadImportantMessageAndOpensTheInbox()
    {
        // One unread message with the text "Call us" is seeded, and the home's banner is expected
        // to show it with the important urgency label.
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]", messages: "[" + PatientData.MLifeMessage("44444444-4444-4444-4444-444444444444", 0, "Unread", "Call us") + "]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Assert.Contains("Label \"urgency_important\"", host.Screen());
        Assert.Contains("Label \"Call us\"", host.Screen());

        TapItem(host, "\"urgency_important\"");
        Assert.IsType<MessagesInboxViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheHomeShowsTheConnectionStatusOfTheMonitorAndThePhoneAndItsButtonsAct()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Assert.Contains("Label \"ConnectedTransmitterContent\" (ConnectionStatusTitle)", host.Screen());
        // A DaysAgo of 1 with no Hour is expected as yesterday at 09:00 UTC. It is converted to
        // local time and formatted with the en-US "g" pattern (short date, short time), as the
        // LastCommunication line shows it.
        var lastTransmission = DateTime.SpecifyKind(DateTime.UtcNow.Date.AddDays(-1).AddHours(9), DateTimeKind.Utc).ToLocalTime();
        Assert.Contains(lastTransmission.ToString("g", CultureInfo.GetCultureInfo("en-US")), Lines(host)[Find(host, "(LastCommunication)")]);

        Tap(host, "(ConnectionStatusButtonTwo)");
        Assert.IsType<TellMeMorePageViewModel>(host.CurrentViewModel);
        Assert.Contains("TellMeMore_ActiveDefinition", host.Screen());
        host.Back();
        host.Settle();
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);

        // Turning Bluetooth off replaces the connected title; the first button is then expected to
        // open the phone's settings, which Printed captures from the host's output.
        host.Set("bluetooth", false);
        host.Settle();
        Assert.Contains("Label \"BluetoothSharingTurnedOff_Header\" (ConnectionStatusTitle)", host.Screen());
        Assert.Contains("(the phone opens its settings)", PlatformCheckTests.Printed(() => Tap(host, "(ConnectionStatusButtonOne)")));

        host.Set("bluetooth", true);
        host.Settle();
        Assert.Contains("Label \"ConnectedTransmitterContent\" (ConnectionStatusTitle)", host.Screen());
    }

    [Fact]
    public async Task TheConnectionStatusTakesTheFirstStateThatApplies()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]");
        await StartSignedInAsync(server, TestApp.NewFolder());
        var service = ViewModelLocator.Resolve<IConnectionStatusService>();
        // Evaluates the status directly through the service, bypassing the screen. isAppOpen
        // defaults to true, so only the calls that pass false test the closed app.
        Task<ConnectionStatusConfiguration> Evaluate(PlatformStatusConfig config, bool isAppOpen = true) =>
            service.EvaluateAppConnectionStatus(new Status { Config = config, IsAppOpen = isAppOpen });

        // The phone's Bluetooth comes before the app being open, which comes before a missed transmission.
        var bluetoothOff = await Evaluate(new BluetoothConfig(null), isAppOpen: false);
        Assert.Equal(DashboardConnectionStatus.BluetoothOff, bluetoothOff.DashBoardStatus);
        Assert.Equal("EnableSettings", bluetoothOff.Command1.CommandTitle);
        Assert.Equal(DashboardConnectionStatus.AppNotOpen, (await Evaluate(new SyncTimeoutConfig(null), isAppOpen: false)).DashBoardStatus);
        var missed = await Evaluate(new SyncTimeoutConfig(null));
        Assert.Equal(DashboardConnectionStatus.SyncTimeout, missed.DashBoardStatus);
        Assert.Equal(PellaRelHelpFile.CompleteTransmission, missed.HelpFileName);
        // A service constructed directly, not taken from the locator, and given the extra argument
        // 0 gives the same SyncTimeout result.
        Assert.Equal(DashboardConnectionStatus.SyncTimeout, (await new ConnectionStatusService().EvaluateAppConnectionStatus(new Status { Config = new SyncTimeoutConfig(null), IsAppOpen = true }, 0)).DashBoardStatus);

        // With nothing wrong, a monitor that has not transmitted yet is waiting for its first transmission.
        await Account.UpdateIsFirstTransmissionDone(false);
        Assert.Equal(DashboardConnectionStatus.InactiveVerifyingData, (await Evaluate(null)).DashBoardStatus);
        await Account.UpdateIsFirstTransmissionDone(true);
        Assert.Equal(DashboardConnectionStatus.ConnectedToInternetWithDataPermissions, (await Evaluate(null)).DashBoardStatus);

        // A gateway that cannot be reached wins over a missed transmission.
        PellaRelEnvironmentConfig.Current = PellaRelEnvironmentConfig.ForServer("http://127.0.0.1:9/");
        try
        {
            Assert.Equal(DashboardConnectionStatus.NoNetwork, (await Evaluate(new SyncTimeoutConfig(null))).DashBoardStatus);
            PellaRelEnvironmentConfig.Current = PellaRelEnvironmentConfig.ForServer("gateway");
            // WaitAsync bounds the second evaluation to 30 seconds, so a call that hangs fails the
            // test instead of blocking it.
            Assert.Equal(DashboardConnectionStatus.NoNetwork, (await Evaluate(new SyncTimeoutConfig(null)).WaitAsync(TimeSpan.FromSeconds(30))).DashBoardStatus);
        }
        finally
        {
            // Pointing the environment back at the server in finally keeps the later steps on a
            // reachable gateway even when an assertion above throws.
            PellaRelEnvironmentConfig.Current = PellaRelEnvironmentConfig.ForServer(server.Url);
        }
    }

    [Fact]
    public async Task AMissedTransmissionShowsItsSheetWhichLeadsToTheNotSentSheetAndTheHomeCanOpenItAgain()
    {
        // A last transmission ten days ago makes the missed-transmission sheet the first thing
        // shown at launch.
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 10 } ]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Assert.IsType<TransmissionMissedPageSheetViewModel>(host.CurrentViewModel);

        // With location turned off, the positive button leads to the not-sent sheet. Location is
        // turned back on before settling so that the home shows the long-time-not-transmitted
        // status.
        host.Set("location", false);
        Tap(host, "(PositiveButton)");
        Assert.IsType<TransmissionNotSentPageSheetViewModel>(host.CurrentViewModel);
        Tap(host, "(PositiveButton)");
        host.Set("location", true);
        host.Settle();
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);
        // Closing the sheets clears the missed flag, yet the home still describes the long gap,
        // and its first button reopens the missed sheet.
        Assert.False(ViewModelLocator.Resolve<IApplicationService>().IsMissedTransmission);
        Assert.Contains("Label \"LongTimeNotTransmission_Popup_Description\" (ConnectionStatusDescription)", host.Screen());

        Tap(host, "(ConnectionStatusButtonOne)");
        Assert.IsType<TransmissionMissedPageSheetViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheSendTransmissionTileAsksThroughTheManualTransmissionSheets()
    {
        // DaysAgo 0 with Hour 0 puts a transmission at midnight UTC today, so the tile treats
        // today's transmission as sent already.
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 0, \"Hour\": 0 } ]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Tap(host, "Tab DashboardPage");

        // Sent today already: another one is not sent.
        TapItem(host, "\"tile_send_transmission\"");
        Assert.IsType<SendAnotherTransmissionConfirmationPageSheetViewModel>(host.CurrentViewModel);
        Tap(host, "(NegativeButton)");
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);

        // Another one, that the clinic does not know of: the patient is told to consult the clinic.
        TapItem(host, "\"tile_send_transmission\"");
        Tap(host, "(PositiveButton)");
        Assert.IsType<DoesYourClinicKnowConfirmationPageSheetViewModel>(host.CurrentViewModel);
        Tap(host, "(NegativeButton)");
        Assert.IsType<ConsultYourClinicConfirmationPageSheetViewModel>(host.CurrentViewModel);
        Tap(host, "(PositiveButton)");
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);

        // The sheets of a transmission that the monitor cannot send now, or is sending.
        var pressed = new List<PopupButtonId>();
        TestApp.Run(host, () => Navigation.NavigateToModalAsync<TransmissionCannotBeSentPageSheetViewModel>(new ErrorCodeContainer(ErrorCodes.SessionConfirmationPending), pressed.Add));
        // The sheet shows the numeric value of the error code it was given.
        Assert.Contains($"Label \"{(int)ErrorCodes.SessionConfirmationPending}\" (ErrorCode)", host.Screen());
        Tap(host, "(PositiveButton)");
        Assert.Equal(new[] { PopupButtonId.Ok }, pressed);
        TestApp.Run(host, () => Navigation.NavigateToModalAsync<StayCloseToTransmissionPageSheetViewModel>(null));
        Tap(host, "(StayCloseContinueButton)");
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheDashboardShowsTheTilesOfTheDeviceTypeAndATileOpensItsScreen()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Tap(host, "Tab DashboardPage");
        Assert.Equal(new[] { "tile_send_transmission", "tile_symptom", "tile_my_vitals", "tile_symptom_journal" }, Lines(host).Where(line => line.Contains("Label \"tile_")).Select(line => line.Split('"')[1]));
        Assert.Contains("(SecondaryDeviceBannerButton)", host.Screen());

        // Made the phone that records symptoms, pending until the monitor is heard, it has no banner.
        SymptomMarkingTests.Monitor.ScanTimeout = TimeSpan.FromSeconds(1);
        Tap(host, "(SecondaryDeviceBannerButton)");
        Tap(host, "(SymptomMarkingNotPrimaryDevicePrimaryButton)");
        Tap(host, "(BtnExit)");
        SymptomMarkingTests.Until(host, () => host.CurrentViewModel is DashboardPageViewModel);
        // After the flow the stored symptom marking is Pending, and the banner offering to make
        // this phone the marking phone is gone.
        Assert.Equal(SymptomMarkingStatus.Pending, Account.SymptomMarking);
        Assert.DoesNotContain("(SecondaryDeviceBannerButton)", host.Screen());

        TapItem(host, "\"tile_my_vitals\"");
        Assert.IsType<MyVitalsMainPageViewModel>(host.CurrentViewModel);
        host.Back();
        host.Settle();
        TapItem(host, "\"tile_symptom_journal\"");
        Assert.IsType<SymptomJournalMainViewModel>(host.CurrentViewModel);
        host.Back();
        host.Settle();

        // Another device type has no symptom tile, and no banner about the symptom recording phone.
        var features = ViewModelLocator.Resolve<IFeatureConfigurationService>();
        var parameters = features.GetFeatureConfigurationParameters();
        // Switches only the device type to Orion and keeps the country, app version and OS
        // version. Leaving the tab and coming back makes the dashboard show the tiles again, and
        // the original parameters are restored at the end.
        features.UpdateFeatureConfigurationParameters(new FlexConfigurationParameters(DeviceType.Orion, parameters.CountryCode, parameters.ApplicationVersion, parameters.OperatingSystemVersion));
        Tap(host, "Tab HomePage");
        Tap(host, "Tab DashboardPage");
        Assert.DoesNotContain("tile_symptom\"", host.Screen());
        Assert.DoesNotContain("(SecondaryDeviceBannerButton)", host.Screen());
        features.UpdateFeatureConfigurationParameters(parameters);
    }

    [Fact]
    public async Task DismissibleCardsShowAtLaunchAreAcknowledgedAndDoNotComeBack()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]", Notifications("DismissibleCard"));
        var folder = TestApp.NewFolder();
        // The first launch downloads the notifications; the next one shows them.
        await StartSignedInAsync(server, folder);
        var host = await StartSignedInAsync(server, folder);
        Assert.IsType<DismissibleNotificationCardViewModel>(host.CurrentViewModel);
        Assert.Contains("Label \"Notice 1\" (NotificationTitle)", host.Screen());
        Assert.Contains("Label \"Content of notice 1\"", host.Screen());

        // Each acknowledgement moves to the next card; once both are acknowledged the home shows.
        Tap(host, "(NotificationAcknowledged)");
        Assert.Contains("Label \"Notice 3\" (NotificationTitle)", host.Screen());
        Tap(host, "(NotificationAcknowledged)");
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);

        // A third launch on the same folder shows no card, so the acknowledgements were stored.
        host = await StartSignedInAsync(server, folder);
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task CardsWaitUntilTheTermsOfUseAndThePrivacyStatementAreAgreed()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]", Notifications("DismissibleCard"));
        var folder = TestApp.NewFolder();
        await StartSignedInAsync(server, folder);
        // An empty privacy version sends the relaunch to the terms of use first. The cards wait
        // until both agreement screens have been tapped through.
        await Account.UpdatePrivacyStatementAgreedVersion(string.Empty);
        var host = await StartSignedInAsync(server, folder);
        Assert.IsType<TermsOfUseViewModel>(host.CurrentViewModel);
        Tap(host, "(AgreeButton)");
        Tap(host, "(AgreeButton)");
        Assert.IsType<DismissibleNotificationCardViewModel>(host.CurrentViewModel);

        // A privacy statement agreed in another version is asked again, alone.
        await Account.UpdatePrivacyStatementAgreedVersion("0.9");
        host = await StartSignedInAsync(server, folder);
        Assert.IsType<PrivacyStatementViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task ClosedCardsLeadAPatientWhomTheClinicHasNotEnrolledToWaitForIt()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]", Notifications("DismissibleCard"));
        var folder = TestApp.NewFolder();
        await StartSignedInAsync(server, folder);
        // With enrolment cleared, closing both cards leads to the screen that waits for the
        // clinic's enrolment instead of the home.
        await Account.UpdateIsPatientEnrolled(false);
        var host = await StartSignedInAsync(server, folder);
        Tap(host, "(NotificationAcknowledged)");
        Tap(host, "(NotificationAcknowledged)");
        Assert.IsType<SignUpWaitingForEnrollmentViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task ANonDismissibleCardStays()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]", Notifications("NonDismissibleCard"));
        var folder = TestApp.NewFolder();
        await StartSignedInAsync(server, folder);
        var host = await StartSignedInAsync(server, folder);
        Assert.IsType<NonDismissibleNotificationCardViewModel>(host.CurrentViewModel);
        // The card has no acknowledge button, and Back leaves it in place.
        Assert.DoesNotContain("(NotificationAcknowledged)", host.Screen());

        host.Back();
        host.Settle();
        Assert.IsType<NonDismissibleNotificationCardViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheHomeAndDashboardWalkthroughsShowOnceAndNotAfterARestart()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]");
        var folder = TestApp.NewFolder();
        // Passing false leaves the walkthrough statuses unset, so the first launch shows the home
        // walkthrough as a popup.
        var host = await StartSignedInAsync(server, folder, walkthroughsSeen: false);
        Assert.IsType<MainTabbedPageOnboardingViewModel>(host.CurrentViewModel);
        Assert.Contains("(popup OnBoarding)", host.Screen());
        // The home walkthrough takes six taps: after five it is still showing and the sixth leads
        // to the home.
        TapOnboardingGuide(host, 5);
        Assert.IsType<MainTabbedPageOnboardingViewModel>(host.CurrentViewModel);
        TapOnboardingGuide(host, 1);
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);

        Tap(host, "Tab DashboardPage");
        var dashboardGuide = Assert.IsType<DashboardPageOnboardingViewModel>(host.CurrentViewModel);
        Assert.Contains("(popup OnBoarding)", host.Screen());
        // Runs the command on the host's loop; the lambda returns true. Calling it with Page1
        // leaves the dashboard walkthrough at Page1, and two further taps finish it.
        host.Loop.Run(() =>
        {
            dashboardGuide.OnBoardingGotItCommandExecute((int)OnBoardingPageStatus.Page1);
            return true;
        });
        Assert.Equal(OnBoardingPageStatus.Page1, dashboardGuide.OnboardingPageStatus);
        TapOnboardingGuide(host, 2);
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);

        // This start on the same folder skips sign-in and so stores no walkthrough status, so the
        // absence of both walkthroughs shows that the app stored their completion.
        host = await StartSignedInAsync(server, folder);
        Assert.IsType<HomePageViewModel>(host.CurrentViewModel);
        Tap(host, "Tab DashboardPage");
        Assert.IsType<DashboardPageViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheHomesInformationPopupsShowAndClose()
    {
        await using var server = await StartServerAsync("[ { \"DaysAgo\": 1 } ]");
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        var popUps = ViewModelLocator.Resolve<IPopUpService>();
        // Each of the three information popups is generated on the host's loop and settled. Its OK
        // button is tapped, and then no popup at all may remain on the screen.
        foreach (var popUp in new[] { PopUpNames.DeviceInfoPopUp, PopUpNames.BatteryInformationPopUp, PopUpNames.ConnectedStatusPopUp })
        {
            host.Loop.Run(() =>
            {
                popUps.GeneratePopUp(popUp);
                return true;
            });
            host.Settle();
            Assert.Contains($"(popup {popUp})", host.Screen());
            Tap(host, "Button \"Common_OkButton_Text\"");
            Assert.DoesNotContain("(popup", host.Screen());
        }
    }
}
