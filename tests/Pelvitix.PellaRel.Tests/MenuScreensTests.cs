using System.Net;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.About;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.ForceQuit;
using Pelvitix.PellaRel.Application.Core.ViewModels.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.AccountDeletion;
using Pelvitix.PellaRel.Application.Core.ViewModels.PageSheet.Help;
using Pelvitix.PellaRel.Application.Core.ViewModels.PopUp.PlatformStatusCheck;
using Pelvitix.PellaRel.Application.Core.ViewModels.Settings;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Request;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.Stubs.Host;
using static Pelvitix.PellaRel.Tests.SymptomJournalTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The app started as the phone's host starts it, against a stand-in server whose patients have
/// accounts and whose feature configuration has the menu and the settings items; the menu's
/// screens are opened from the menu.
/// </summary>
public sealed class MenuApp : IAsyncLifetime
{
    /// <summary>
    /// Four patients on the same tenant and device type. Sam Lee (P-1002) is the only one with a
    /// mobile phone, so only he can turn on text messages, and his account refuses deletion. Pat
    /// Young (P-1004) is deleted by a test and can't sign in afterwards, so no other test uses that
    /// patient.
    /// </summary>
    private const string Patients = """
        [ { "PatientId": "P-1001", "MessageBoxId": "MB-1", "TenantId": "T-1", "DeviceType": "Boston_Scientific_LINQII",
            "Account": { "Email": "alex.morgan@example.com", "Password": "Monitor2026", "FirstName": "Alex", "LastName": "Morgan", "EmailConfirmed": true, "Enrolled": true } },
          { "PatientId": "P-1002", "MessageBoxId": "MB-2", "TenantId": "T-1", "DeviceType": "Boston_Scientific_LINQII",
            "Account": { "Email": "sam.lee@example.com", "Password": "Monitor2026", "FirstName": "Sam", "LastName": "Lee", "EmailConfirmed": true, "Enrolled": true,
                         "MobilePhone": "5551234567", "MobilePhoneCountryCode": "+1", "DeletionRefused": true } },
          { "PatientId": "P-1003", "MessageBoxId": "MB-3", "TenantId": "T-1", "DeviceType": "Boston_Scientific_LINQII",
            "Account": { "Email": "kim.ross@example.com", "Password": "Monitor2026", "FirstName": "Kim", "LastName": "Ross", "EmailConfirmed": true, "Enrolled": true } },
          { "PatientId": "P-1004", "MessageBoxId": "MB-4", "TenantId": "T-1", "DeviceType": "Boston_Scientific_LINQII",
            "Account": { "Email": "pat.young@example.com", "Password": "Monitor2026", "FirstName": "Pat", "LastName": "Young", "EmailConfirmed": true, "Enrolled": true } } ]
        """;

    /// <summary>
    /// The screen shows TextKey values as label text, so OpenFromMenu and the Settings test tap
    /// entries by these keys. The two SubmenuItems under SettingsView become the rows of the
    /// Settings screen.
    /// </summary>
    private const string Configuration = """
        { "NavigationItems": { "ItemsVersion": "1", "MenuItems": [
            { "ID": "MyProfile", "DisplayIndex": 1, "TextKey": "menu_my_profile", "IconPath": "p.png", "Context": [4] },
            { "ID": "SettingsView", "DisplayIndex": 2, "TextKey": "menu_settings", "IconPath": "s.png", "Context": [4, 16], "SubmenuItems": [
                { "ID": "VitalsScreen", "DisplayIndex": 1, "TextKey": "settings_vitals", "IconPath": "v.png" },
                { "ID": "VitalSigns", "DisplayIndex": 2, "TextKey": "settings_message_preferences", "IconPath": "m.png" } ] },
            { "ID": "AboutView", "DisplayIndex": 3, "TextKey": "menu_about", "IconPath": "a.png", "Context": [4] },
            { "ID": "HelpView", "DisplayIndex": 4, "TextKey": "menu_help", "IconPath": "h.png", "Context": [4] } ] } }
        """;

    /// <summary>
    /// Tests use its Url to build patient identities and cartridges, and to predict the addresses
    /// that About opens.
    /// </summary>
    internal ServerFixture Server { get; private set; }

    public PhoneHost Host { get; private set; }

    /// <summary>
    /// The server starts before the phone, so the feature configuration synchronized at the end can
    /// be fetched from it. The last-updated reset and the parameters (device type, country and
    /// versions) are both set before SynchronizeFeatureConfigurationAsync runs.
    /// </summary>
    public async Task InitializeAsync()
    {
        Server = await ServerFixture.StartAsync(Patients, ("featureconfiguration.json", Configuration));
        Host = TestApp.StartPhone(TestApp.NewFolder());
        var features = ViewModelLocator.Resolve<IFeatureConfigurationService>();
        features.ResetLastUpdatedTime();
        features.UpdateFeatureConfigurationParameters(new FlexConfigurationParameters(DeviceType.Boston_Scientific_LINQII, "US", "1.0", "14"));
        await features.SynchronizeFeatureConfigurationAsync();
    }

    /// <summary>
    /// Only the server is disposed; the phone host is left as it is.
    /// </summary>
    public async Task DisposeAsync() => await Server.DisposeAsync();
}

/// <summary>
/// xUnit builds a new instance for each test while sharing one MenuApp, so the constructor's
/// sign-in and reset run before every test.
/// </summary>
public class MenuScreensTests : IClassFixture<MenuApp>
{
    private readonly MenuApp _app;

    public MenuScreensTests(MenuApp app)
    {
        _app = app;
        // Every test starts as Alex Morgan and on a freshly reinitialized sign-up/sign-in stack,
        // whatever the previous test left behind.
        SignIn("P-1001");
        Run(() => Navigation.ReInitializeAsync<SignUpSignInViewModel>());
    }

    private static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

    private PhoneHost Host => _app.Host;

    /// <summary>
    /// The popup service is queried on the host's loop, the same loop that produced the popup.
    /// </summary>
    private PopUpNames PopUp => Host.Loop.Run(() => ViewModelLocator.Resolve<IPopUpService>().GetCurrentPopup());

    [Fact]
    public void MyProfileShowsTheProfileAndEditProfileSavesTheMobilePhoneWithItsCountry()
    {
        // Alex Morgan has no phone number at the start, so the profile shows the Common_None key.
        // The edit page defaults to the United States entry.
        OpenFromMenu("menu_my_profile");
        Assert.IsType<MyProfileViewModel>(Host.CurrentViewModel);
        Assert.Contains("Label \"Alex Morgan\" (PatientName)", Host.Screen());
        Assert.Contains("Label \"Common_None\" (PatientPhoneNumber)", Host.Screen());

        TapOn("EditProfile");
        Assert.Contains("Label \"United States   +1\" (SelectedCountry)", Host.Screen());
        TapOn("SelectedCountry");
        TapOn("United Kingdom   +44", label: true);
        TypeInto("PhoneNumber", "7700900123");
        TapOn("Save");

        Assert.IsType<MyProfileViewModel>(Host.CurrentViewModel);
        // Once saved, the number is shown with its new country's code in front, "+44 7700900123".
        Assert.Contains("Label \"+44 7700900123\" (PatientPhoneNumber)", Host.Screen());
    }

    [Fact]
    public void EditProfileRefusesAnEmptyEmailAndAPhoneOfOtherThanTenDigitsAndAsksBeforeDiscardingChanges()
    {
        Run(() => Navigation.NavigateToAsync<MyProfileViewModel>());
        // Another test in this class can save a new number for this patient on the shared server,
        // so the current value is read here instead of assumed. The first four characters are cut
        // off so the rest can be searched for after returning.
        var phone = Host.Screen().Split(Environment.NewLine).Single(l => l.EndsWith("(PatientPhoneNumber)"))[4..];
        TapOn("EditProfile");
        TypeInto("Email", string.Empty);
        TapOn("Save");
        Assert.Contains("Label \"UserPrompt_Error_ValidEmail\" (EmailToolTip)", Host.Screen());

        TypeInto("Email", "alex.morgan@example.com");
        TypeInto("PhoneNumber", "12345");
        TapOn("Save");
        // A five-digit number fails the ten-digit check, and the failed save leaves the edit page
        // open.
        Assert.Contains("Label \"UserPrompt_Error_ValidTenDigitNumber\" (PhoneNumberToolTip)", Host.Screen());
        Assert.IsType<EditProfileViewModel>(Host.CurrentViewModel);

        // Going back with unsaved edits raises the discard popup instead of leaving at once.
        Host.Back();
        Host.Settle(5);
        Assert.Equal(PopUpNames.DiscardConfirmationPopUp, PopUp);
        TapOn("MyVitals_discard_And_Return_Button");
        Assert.IsType<MyProfileViewModel>(Host.CurrentViewModel);
        // Discarding restores the number read at the start, so nothing typed was saved.
        Assert.Contains(phone, Host.Screen());
    }

    [Fact]
    public void AChangedEmailIsSentForConfirmationAndTheAppWaitsForIt()
    {
        Run(() => Navigation.NavigateToAsync<MyProfileViewModel>());
        TapOn("EditProfile");
        TypeInto("Email", "alex.new@example.com");
        TapOn("Save");
        // Saving a different email does not finish the edit. It raises a popup saying a
        // confirmation email was sent.
        Assert.Equal(PopUpNames.MessagePreferencesEmailSentConfirmationPopUp, PopUp);

        TapOn("CommonPopUpButton");
        Assert.IsType<RegisteredCheckEmailViewModel>(Host.CurrentViewModel);
        // After that popup is dismissed, the app waits on the check-email screen with the account
        // name marked unconfirmed and no popup open.
        Assert.False(ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState.IsUserAccountNameConfirmed);
        Assert.Equal(PopUpNames.None, PopUp);

        // The address goes back for the other tests.
        var gateways = ViewModelLocator.Resolve<ICareLinkGateways>();
        // The change is undone directly on the server, because the server is shared and other
        // tests expect this address and name.
        Assert.Equal(ApiCallStatus.Success, gateways.EditUserProfile(Identity("P-1001"), new EditProfileRequest { Email = "alex.morgan@example.com", FirstName = "Alex", LastName = "Morgan" }).Result.Status);
    }

    [Fact]
    public void TextMessagesNeedAPhoneAreConfirmedBeforeTheyAreSavedAndThePhoneIsVerifiedByAText()
    {
        // Kim Ross has no phone, so ticking text messages asks for a number and leaves the box
        // unticked.
        SignIn("P-1003");
        Run(() => Navigation.NavigateToAsync<MessagePreferencesViewModel>());
        TapOn("Sms");
        Assert.Equal(PopUpNames.MessagePreferencesEnterMobilePhoneNumberPopUp, PopUp);
        Assert.Contains("CheckBox [ ] (Sms)", Host.Screen());
        TapOn("CommonPopUpButton");

        SignIn("P-1002");
        Run(() => Navigation.NavigateToAsync<MessagePreferencesViewModel>());
        // Before text messages are turned on, no verify button is shown.
        Assert.DoesNotContain("(VerifySms)", Host.Screen());
        TapOn("Sms");
        TapOn("Save");
        Assert.Equal(PopUpNames.MessagePreferencesTextSentConfirmationPopUp, PopUp);
        TapOn("CommonPopUpButton");
        var saved = ViewModelLocator.Resolve<ICareLinkGateways>().GetMessagePreferences(Identity("P-1002")).Result.ResultData;
        Assert.True(saved.MessagePreferences.Sms);
        // The server stores the choice, but the phone stays unverified until the text is answered.
        Assert.False(saved.IsSmsVerified);

        Run(() => Navigation.NavigateToAsync<MessagePreferencesViewModel>());
        TapOn("VerifySms");
        // When the preferences page is reopened, it offers to verify the phone, and doing so sends
        // a text again.
        Assert.Equal(PopUpNames.MessagePreferencesTextSentConfirmationPopUp, PopUp);
    }

    [Fact]
    public void AnAccountTheServerDeletesSignsOutToTheLandingPageAndSignsInNoMore()
    {
        Run(() => Navigation.NavigateToAsync<MyProfileViewModel>());
        // Swapping the cartridge to Sam Lee leaves the profile page open while later calls act for
        // him.
        SignIn("P-1002");
        TapOn("DeleteAccount");
        // The delete button on the acknowledgement sheet stays disabled until the checkbox is
        // ticked.
        Assert.Contains("Button \"\" (DeleteAccount) disabled", Host.Screen());
        TapOn("AcknowledgeCheckBox");
        TapOn("DeleteAccount");
        // The server refuses Sam Lee's deletion, so the failure sheet appears and its button
        // returns to the profile still signed in.
        Assert.IsType<AccountDeletionFailedPageSheetViewModel>(Host.CurrentViewModel);
        TapOn("AccountDeletionFailedButton");
        Assert.IsType<MyProfileViewModel>(Host.CurrentViewModel);
        Assert.True(ViewModelLocator.Resolve<IPellaRelUser>().HasUserLoggedIn());

        SignIn("P-1004");
        TapOn("DeleteAccount");
        TapOn("AcknowledgeCheckBox");
        TapOn("DeleteAccount");
        // Pat Young's deletion succeeds, and Done signs out to the landing page.
        Assert.IsType<AccountSuccessfullyDeletedPageSheetViewModel>(Host.CurrentViewModel);
        TapOn("Done");
        Assert.IsType<SignUpSignInViewModel>(Host.CurrentViewModel);
        Assert.False(ViewModelLocator.Resolve<IPellaRelUser>().HasUserLoggedIn());

        var signIn = ViewModelLocator.Resolve<ICareLinkGateways>().SignIn(new SignInRequest { UserName = "pat.young@example.com", Password = "Monitor2026" }).Result;
        // The server no longer knows the account, so signing in with its old credentials returns
        // 401.
        Assert.Equal(HttpStatusCode.Unauthorized, signIn.HttpStatusCode);
    }

    [Fact]
    public void TheAcknowledgementSheetGoesBackWithoutDeletingAndOpensItsHelp()
    {
        Run(() => Navigation.NavigateToAsync<MyProfileViewModel>());
        TapOn("DeleteAccount");
        TapOn("Help");
        Assert.IsType<HelpAccountDeletionPageSheetViewModel>(Host.CurrentViewModel);
        TapOn("Close");
        // Closing the help sheet returns to the acknowledgement sheet, and Back leaves it without
        // deleting.
        TapOn("Back");
        Assert.IsType<MyProfileViewModel>(Host.CurrentViewModel);
        Assert.True(ViewModelLocator.Resolve<IPellaRelUser>().HasUserLoggedIn());
    }

    [Fact]
    public void SettingsListsTheConfiguredItemsWhichOpenVitalsSettingsAndMessagePreferences()
    {
        // Kim Ross is used so that the message preferences opened here do not depend on Sam Lee's
        // saved state.
        SignIn("P-1003");
        OpenFromMenu("menu_settings");
        var screen = Host.Screen();
        Assert.Contains("Label \"settings_vitals\"", screen);
        Assert.Contains("Label \"settings_message_preferences\"", screen);

        TapOn("settings_vitals", label: true);
        Assert.IsType<VitalsSettingsViewModel>(Host.CurrentViewModel);
        Host.Back();
        // The host's back has to settle before the Settings rows can be tapped again.
        Host.Settle(5);
        TapOn("settings_message_preferences", label: true);
        Assert.IsType<MessagePreferencesViewModel>(Host.CurrentViewModel);
    }

    [Fact]
    public void AboutOpensContactUsAndTheLegalInformationInTheBrowserAndShowsThePrivacyStatement()
    {
        OpenFromMenu("menu_about");
        // Each row's label is on the left, and its arrow on the right.
        var rows = ((Microsoft.Maui.Controls.Page)Navigation.GetCurrentPage()).GetVisualTreeDescendants().OfType<Microsoft.Maui.Controls.Grid>().Where(grid => grid.GestureRecognizers.Count > 0);
        // Every tappable row must have exactly two children, placed in columns 0 and 1, in that
        // order.
        Assert.All(rows, row => Assert.Equal(new[] { 0, 1 }, row.Children.Select(child => Microsoft.Maui.Controls.Grid.GetColumn((Microsoft.Maui.Controls.BindableObject)child))));
        // The tappable rows in screen order are Contact Us, Legal and the privacy statement, and
        // each of the first two prints the address the phone would open on the server.
        var items = Numbers(Host.Screen(), "Grid (tap)");
        Assert.Contains($"(the phone opens {_app.Server.Url}contactus)", PlatformCheckTests.Printed(() => Tap(items[0])));
        Assert.Contains($"(the phone opens {_app.Server.Url}legal)", PlatformCheckTests.Printed(() => Tap(items[1])));

        Tap(items[2]);
        Assert.IsType<PrivacyStatementViewModel>(Host.CurrentViewModel);
        // The privacy statement opened from About is read-only, so there is no agree button.
        Assert.DoesNotContain("(AgreeButton)", Host.Screen());
    }

    [Fact]
    public void HelpShowsTheMenusHelpPageAndAPopupsHelpOpensAsASheetThatCloses()
    {
        OpenFromMenu("menu_help");
        // The menu's help page is the United States page under the US folder, built with the
        // platform's path separator.
        Assert.EndsWith(Path.Combine("US", "Help", "UnitedStates.html"), Assert.IsType<HelpViewModel>(Host.CurrentViewModel).HelpUrl);

        Host.Loop.Run(() =>
        {
            // The popup is raised from code on the loop, and the lambda returns a value only
            // because Loop.Run needs one.
            ViewModelLocator.Resolve<IPopUpService>().GeneratePopUp(PopUpNames.BluetoothOffPopUp);
            return true;
        });
        Host.Settle(5);
        TapOn("AboutAppBluetoothPopupHelpInfo", label: true);
        var help = Assert.IsType<HelpPageSheetViewModel>(Host.CurrentViewModel);
        // A popup's help opens as a page sheet whose address ends with that popup's help title.
        // Closing it returns to the help screen below.
        Assert.EndsWith(Path.Combine("Help", "BluetoothoffpopupHelpPageTitle"), help.HelpUrl);

        TapOn("Close");
        Assert.IsType<HelpViewModel>(Host.CurrentViewModel);

        // The low data mode popup's help opens the help of low data mode.
        Host.Loop.Run(() =>
        {
            // This popup's view model is built and its help command run without showing the popup
            // itself.
            new LowDataModePopUpViewModel().HelpCommand.Execute(null);
            return true;
        });
        Host.Settle(5);
        Assert.EndsWith(Path.Combine("Help", "LowDataModePopUpHelpPageTitle"), Assert.IsType<HelpPageSheetViewModel>(Host.CurrentViewModel).HelpUrl);
        TapOn("Close");
    }

    [Fact]
    public void ForceQuitShowsMoreOrLessOfItsExplanationAndIUnderstandLeadsToTheMainTabs()
    {
        Run(() => Navigation.NavigateToAsync<ForceQuitViewModel>());
        var forceQuit = Assert.IsType<ForceQuitViewModel>(Host.CurrentViewModel);
        forceQuit.MoreButtonCommand.Execute(null);
        // More and Less are shown one at a time: More reveals Less, and Less brings More back.
        Assert.True(forceQuit.IsLessVisible);
        Assert.False(forceQuit.IsMoreVisible);
        forceQuit.LessButtonCommand.Execute(null);
        Assert.True(forceQuit.IsMoreVisible);
        Assert.False(forceQuit.IsLessVisible);

        // The main screen, with the walkthrough of a first visit over it.
        Tap(Index(Host.Screen(), "Button", -1));
        Assert.IsType<MainTabbedPageOnboardingViewModel>(Host.CurrentViewModel);
    }

    /// <summary>
    /// Identity of the patient on this run's server. Tests use it to call the gateways directly and
    /// read or reset what the screens changed.
    /// </summary>
    private CareLinkIdentity Identity(string patientId) => TestApp.Patient(patientId, _app.Server.Url);

    /// <summary>
    /// Changes the signed-in patient without touching any screen, so tests can call it in the
    /// middle of a flow and keep the current page.
    /// </summary>
    private void SignIn(string patientId)
    {
        CartridgeRepository.SaveCarelinkCartridgeToRepository(TestApp.Cartridge(DeviceType.Boston_Scientific_LINQII, patientId, _app.Server.Url));
    }

    /// <summary>
    /// The patient opens the menu and taps the entry.
    /// </summary>
    private void OpenFromMenu(string entry)
    {
        Host.Loop.Run(() =>
        {
            // The menu is filled for the full authorized context and then shown on the loop,
            // before its labels exist on the screen.
            Navigation.MenuViewModel.SetNavigationMenuOptions(MenuContexts.AuthorizedFull);
            Navigation.HideMenu(false);
            return true;
        });
        Host.Settle(5);
        TapOn(entry, label: true);
    }

    /// <summary>
    /// Taps the last element of the screen with the automation id, or the item just above the label
    /// with the text.
    /// </summary>
    private void TapOn(string name, bool label = false)
    {
        var screen = Host.Screen();
        // The last match is used, so an element on a sheet or popup wins over an earlier one with
        // the same id beneath it.
        var index = Index(screen, label ? $"Label \"{name}\"" : $"({name})", -1);
        // A label's own line is usually not tappable. If the line just above it ends with "(tap)",
        // that container is tapped instead. For example, with "Grid (tap)" at 4 and the label at
        // 5, index 4 is tapped.
        Tap(label && screen.Split(Environment.NewLine)[index - 1].EndsWith("(tap)") ? index - 1 : index);
    }

    private void Tap(int index)
    {
        // Each tap or keystroke is followed by Settle, so the next screen read sees the result of
        // the navigation or binding.
        Host.Tap(index);
        Host.Settle(5);
    }

    private void TypeInto(string automationId, string text)
    {
        Host.Type(Index(Host.Screen(), $"({automationId})", -1), text);
        Host.Settle(5);
    }

    /// <summary>
    /// Navigation is run through the test app's helper on the host's loop, with the same settle
    /// count that taps use.
    /// </summary>
    private void Run(Func<Task> navigation) => TestApp.Run(Host, navigation, 5);
}
