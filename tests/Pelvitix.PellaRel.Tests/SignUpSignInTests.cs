/*
 * Runs sign-up and sign-in end to end. AccountsServer starts one local server holding patients
 * whose accounts are in different states, plus monitors M-1 to M-3 that have no account. That
 * server is shared by every test in SignUpSignInTests. Each test starts a phone on a new folder
 * and taps through screens by element label, then checks the current view model, the current popup
 * and the server's State. Because that state persists across tests, each test uses its own patient
 * or monitor record. The constructor points PellaRelEnvironmentConfig at the server before any
 * phone is started.
 */
using System.Net.Http.Json;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.Stubs.Host;
using Pelvitix.Stubs.Server;
using static Pelvitix.PellaRel.Tests.SymptomJournalTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The stand-in server with the accounts of the sign-up and sign-in tests: patients with accounts
/// in each state, and monitors without one.
/// </summary>
public sealed class AccountsServer : IAsyncLifetime
{
    /// <summary>
    /// Each record ties a patient id to a monitor serial and type, and its Account sets the state a
    /// sign-in meets. P-1 and P-2 are confirmed and enrolled, P-3 is discontinued, P-4 has a
    /// pacemaker type, and P-5 has setup pending. P-6 and P-7 are used by tests that change them.
    /// Records without Account are monitors free for sign-up.
    /// </summary>
    private const string Patients = """
        [
          { "PatientId": "P-1", "DeviceSerialNumber": "RLA111111A", "DeviceType": "Boston_Scientific_LINQII", "Transmissions": [ { "DaysAgo": 1 } ], "Account": { "Email": "ann@example.com", "Password": "Monitor2026", "EmailConfirmed": true, "Enrolled": true } },
          { "PatientId": "P-2", "DeviceSerialNumber": "RLA222222A", "DeviceType": "Boston_Scientific_LINQII", "Account": { "Email": "ben@example.com", "Password": "Monitor2026", "EmailConfirmed": true, "Enrolled": true } },
          { "PatientId": "P-3", "DeviceSerialNumber": "RLA333333A", "DeviceType": "Boston_Scientific_LINQII", "Account": { "Email": "cy@example.com", "Password": "Monitor2026", "Discontinued": true } },
          { "PatientId": "P-4", "DeviceSerialNumber": "PMA444444A", "DeviceType": "Vitatron_PACEMAKER", "Account": { "Email": "di@example.com", "Password": "Monitor2026" } },
          { "PatientId": "P-5", "DeviceSerialNumber": "RLA555555A", "DeviceType": "Boston_Scientific_LINQII", "Account": { "Email": "ed@example.com", "Password": "Monitor2026", "SetupPending": true } },
          { "PatientId": "P-6", "DeviceSerialNumber": "RLA666666A", "DeviceType": "Boston_Scientific_LINQII", "Account": { "Email": "fay@example.com", "Password": "Monitor2026", "EmailConfirmed": true, "Enrolled": true } },
          { "PatientId": "P-7", "DeviceSerialNumber": "RLA777777A", "DeviceType": "Boston_Scientific_LINQII", "Account": { "Email": "gil@example.com", "Password": "Monitor2026", "EmailConfirmed": true, "Enrolled": true } },
          { "PatientId": "M-1", "DeviceSerialNumber": "RLB111111B", "DeviceType": "Boston_Scientific_LINQII" },
          { "PatientId": "M-2", "DeviceSerialNumber": "RLB222222B", "DeviceType": "Boston_Scientific_LINQII" },
          { "PatientId": "M-3", "DeviceSerialNumber": "PMB333333B", "DeviceType": "Vitatron_PACEMAKER" }
        ]
        """;

    /// <summary>
    /// Set in InitializeAsync, so it is usable only after xUnit has run that method.
    /// </summary>
    internal ServerFixture Server { get; private set; }

    public async Task InitializeAsync()
    {
        Server = await ServerFixture.StartAsync(Patients);
    }

    public async Task DisposeAsync() => await Server.DisposeAsync();
}

/// <summary>
/// Setting up an account and signing in, from the landing page of a new phone, as the patient taps.
/// </summary>
public class SignUpSignInTests : IClassFixture<AccountsServer>
{
    private readonly AccountsServer _accounts;

    public SignUpSignInTests(AccountsServer accounts)
    {
        _accounts = accounts;
        // Runs for every test instance, before that test starts its phone, so the app talks to
        // this fixture's server.
        PellaRelEnvironmentConfig.Current = PellaRelEnvironmentConfig.ForServer(accounts.Server.Url);
    }

    /// <summary>
    /// Live server state, which tests both read and change, as with the lock and maintenance flags.
    /// </summary>
    private ServerState Server => _accounts.Server.State;

    /// <summary>
    /// Read directly, not through the host's loop.
    /// </summary>
    private static PopUpNames PopUp => ViewModelLocator.Resolve<IPopUpService>().GetCurrentPopup();

    [Fact]
    public void SettingUpAnAccountCreatesItForTheMonitorThenResendsAndChangesItsAddress()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());
        host.Tap(5);
        host.Settle();
        Tap(host, "backarrow.svg");
        // After choosing the region, the flow continues to the name fields and the link to
        // sign-up.
        ChooseNorthAmerica(host);
        Type(host, "(FirstName)", "Gus");
        Type(host, "(LastName)", "Hale");
        Tap(host, "(NavigateToSignUp)");
        Type(host, "(Email)", "gus@example.com");
        Type(host, "(Password)", "Secure2026");
        Tap(host, "(NextButton)");
        // A serial with no matching record brings up the invalid-serial popup, and Ok returns to
        // the serial page.
        EnterSerialNumber(host, "RLZ", "999", "999", "Z");
        Assert.Equal(PopUpNames.SignUpDeviceSerialNumberIsInvalidPopUp, PopUp);

        Tap(host, "(Ok)");
        Assert.IsType<DeviceSerialNumberViewModel>(host.CurrentViewModel);
        // RLB111111B is monitor M-1, which has no account, so the account is created on that
        // record.
        EnterSerialNumber(host, "RLB", "111", "111", "B");
        Assert.IsType<RegisteredCheckEmailViewModel>(host.CurrentViewModel);
        Assert.Equal("gus@example.com", Server.Patients["M-1"].Account.Email);

        Tap(host, "(ReSendEmail)");
        Assert.Equal(PopUpNames.SignUpResendEmailPopUp, PopUp);
        // Two mails went to the address: one from account creation and one from the resend.
        Assert.Equal(2, Server.Outbox.Count(mail => mail.To == "gus@example.com"));

        Tap(host, "(Popup_OK_Button_Title)");
        Tap(host, "(ChangeEmail)");
        Type(host, "(Email)", "ann@example.com");
        Tap(host, "(Submit)");
        // The address belongs to P-1's account, so the change is refused as already in use.
        Assert.Equal(PopUpNames.SignUpEmailAlreadyInUsePopUp, PopUp);

        Tap(host, "(Ok)");
        Type(host, "(Email)", "gus.hale@example.com");
        Tap(host, "(Submit)");
        Assert.IsType<ChangeEmailCheckYourEmailViewModel>(host.CurrentViewModel);
        // The new address is stored on the same M-1 account on the server.
        Assert.Equal("gus.hale@example.com", Server.Patients["M-1"].Account.Email);
    }

    [Fact]
    public void SignInRefusesAWrongPasswordThenAFirstSignInGoesToTheTermsOfUse()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());
        ToSignIn(host);
        // Uses P-2, which no other test signs in with.
        SignIn(host, "ben@example.com", "Wrong2026");
        Assert.Equal(PopUpNames.SignInFailedPopUp, PopUp);

        Tap(host, "(Okay)");
        SignIn(host, "ben@example.com", "Monitor2026");
        // This new phone has no agreements stored, so a first sign-in goes to the terms of use.
        Assert.IsType<TermsOfUseViewModel>(host.CurrentViewModel);
        Assert.Equal(PopUpNames.None, PopUp);
        // The failed-attempt counter is back to zero after the successful sign-in.
        Assert.Equal(0, Server.Patients["P-2"].Account.FailedSignIns);
    }

    [Fact]
    public void AgreeingToTheTermsThenThePrivacyStatementEndsOnTheMainScreen()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());
        ToSignIn(host);
        SignIn(host, "ann@example.com", "Monitor2026");
        var results = new List<LoadingEvaluationResult>();
        // Subscribed before the agreements so that the single loading result they trigger is
        // caught. Disposing at the end of the test unsubscribes.
        using var subscription = ViewModelLocator.Resolve<IApplicationService>().LoadingProcessCompleted.Subscribe(results.Add);

        Tap(host, "(AgreeButton)");
        Assert.IsType<PrivacyStatementViewModel>(host.CurrentViewModel);
        Tap(host, "(AgreeButton)");

        var state = ViewModelLocator.Resolve<IPellaRelUser>().UserAccountState;
        Assert.Equal("1.0.0", state.TermsOfServiceAgreedVersion);
        Assert.Equal("1.0.0", state.PrivacyStatementAgreedVersion);
        // Agreeing to the second page triggers exactly one loading result, and it points to the
        // splash screen.
        Assert.Equal(NavigationAction.SplashScreen, Assert.Single(results).NavigationAction);
        // The main screen, with the walkthrough of a first visit over it.
        Assert.IsType<MainTabbedPageOnboardingViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public void AForgottenPasswordIsResetByMailForAValidAddressOnly()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());
        ToSignIn(host);
        Tap(host, "(ForgotPassword)");
        // With an empty field the reset button is disabled. An incomplete address shows the inline
        // EmailConfirmation label instead of sending anything.
        Assert.Contains("(BtnResetPassword) disabled", host.Screen());

        Type(host, "(Email field)", "ann@");
        Tap(host, "(BtnResetPassword)");
        Assert.Contains("Label \"EmailConfirmation\"", host.Screen());

        Type(host, "(Email field)", "ann@example.com");
        Tap(host, "(BtnResetPassword)");
        Assert.IsType<ForgotPasswordCheckYourEmailViewModel>(host.CurrentViewModel);
        // Only the valid address produced a PasswordReset mail in the outbox.
        Assert.Contains(new Mail("ann@example.com", "PasswordReset"), Server.Outbox);
    }

    [Fact]
    public async Task ASignInOnAnotherPhoneSignsThisOneOutAtItsNextStart()
    {
        var folder = TestApp.NewFolder();
        var host = TestApp.StartPhone(folder);
        ToSignIn(host);
        SignIn(host, "fay@example.com", "Monitor2026");
        Assert.True(ViewModelLocator.Resolve<IPellaRelUser>().HasUserLoggedIn());

        // A separate HttpClient signs the same account in directly on the server, as another phone
        // would.
        using var otherPhone = new HttpClient();
        (await otherPhone.PostAsJsonAsync(_accounts.Server.Url + "patients/signin", new { UserName = "fay@example.com", Password = "Monitor2026" })).EnsureSuccessStatusCode();

        // Restarting on the same folder keeps the stored session, which is no longer current. The
        // app returns to the landing page, shows InProgressElsewhere and is signed out.
        host = TestApp.StartPhone(folder);
        Assert.IsType<SignUpSignInViewModel>(host.CurrentViewModel);
        Assert.Equal(PopUpNames.InProgressElsewhere, PopUp);
        Assert.False(ViewModelLocator.Resolve<IPellaRelUser>().HasUserLoggedIn());

        // A second restart shows no popup, so the notice appears only once.
        host = TestApp.StartPhone(folder);
        Assert.IsType<SignUpSignInViewModel>(host.CurrentViewModel);
        Assert.Equal(PopUpNames.None, PopUp);
    }

    [Fact]
    public async Task EachRefusedSignInShowsThePopupOfItsReason()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());
        ToSignIn(host);
        var signIn = Assert.IsType<SignInViewModel>(host.CurrentViewModel);

        // Sets the sign-in fields directly and calls ValidateLoginRequest on the loop. Popups are
        // cleared first so only the popup of this attempt is read.
        async Task<PopUpNames> Attempt(string email, string password)
        {
            ViewModelLocator.Resolve<IPopUpService>().RemoveAllPopup();
            await host.Loop.Run(() =>
            {
                signIn.EmailText = email;
                signIn.PasswordText = password;
                // IsEmailValid is set by hand because typing, which would normally set it, is
                // bypassed.
                signIn.IsEmailValid = true;
                return signIn.ValidateLoginRequest();
            });
            host.Settle(5);
            return PopUp;
        }

        // P-3 is discontinued and P-4 has a monitor of another type, and each gets its own popup.
        Assert.Equal(PopUpNames.DiscontinuedPatientPopUp, await Attempt("cy@example.com", "Monitor2026"));
        Assert.Equal(PopUpNames.InvalidMonitorTypePopUp, await Attempt("di@example.com", "Monitor2026"));

        // The setup that is not finished is told apart on the third attempt.
        Assert.Equal(PopUpNames.SystemTemporarilyUnavailablePopUp, await Attempt("ed@example.com", "Monitor2026"));
        Assert.Equal(PopUpNames.SystemTemporarilyUnavailablePopUp, await Attempt("ed@example.com", "Monitor2026"));
        Assert.Equal(PopUpNames.SignUpSetupNotCompletedPopUp, await Attempt("ed@example.com", "Monitor2026"));

        // A wrong password, an account locked for a while and one locked for good.
        var account = Server.Patients["P-7"].Account;
        Assert.Equal(PopUpNames.SignInFailedPopUp, await Attempt("gil@example.com", "Wrong2026"));
        // A LockedUntil in the future gives the temporary lock. Setting LockedOut as well then
        // gives the permanent one.
        account.LockedUntil = DateTime.UtcNow.AddMinutes(15);
        Assert.Equal(PopUpNames.LockedOutTemporaryPopUp, await Attempt("gil@example.com", "Monitor2026"));
        account.LockedOut = true;
        Assert.Equal(PopUpNames.LockedOutPopUp, await Attempt("gil@example.com", "Monitor2026"));

        // Maintenance is reset in finally, because the server is shared by every test in the
        // class.
        Server.Maintenance = true;
        try
        {
            Assert.Equal(PopUpNames.CareLinkServerDownPopUp, await Attempt("ben@example.com", "Monitor2026"));
        }
        finally
        {
            Server.Maintenance = false;
        }

        // An invalid address is refused on the phone, with its inline error.
        await host.Loop.Run(() =>
        {
            // An invalid address is handled on the phone: the tooltip shows and the button is
            // disabled.
            signIn.EmailText = "ben@";
            signIn.IsEmailValid = false;
            return signIn.ValidateLoginRequest();
        });
        Assert.True(signIn.IsToolTipVisible);
        Assert.False(signIn.IsEnable);
    }

    [Fact]
    public async Task TheServerRefusesAnAccountForATakenAddressAMonitorOfAnotherKindOrWithAnAccount()
    {
        var host = TestApp.StartPhone(TestApp.NewFolder());

        // Drives SignUpProgressViewModel directly with a filled AccountSetupRequest, skipping the
        // sign-up pages. Popups are cleared first so each call reads only its own result.
        async Task<PopUpNames> SignUp(string email, string serialNumber)
        {
            var user = ViewModelLocator.Resolve<IPellaRelUser>();
            user.StartAccountCreation();
            user.AccountSetupRequest.UserName = email;
            user.AccountSetupRequest.Password = "Secure2026";
            user.AccountSetupRequest.DeviceSerialNumber = serialNumber;
            ViewModelLocator.Resolve<IPopUpService>().RemoveAllPopup();
            await host.Loop.Run(() => ViewModelLocator.Resolve<INavigationService>().NavigateToAsync<SignUpProgressViewModel>(false));
            host.Settle(5);
            return PopUp;
        }

        // An address already used by P-1, with the free monitor M-2, is refused as taken.
        Assert.Equal(PopUpNames.SignUpEmailAlreadyInUsePopUp, await SignUp("ann@example.com", "RLB222222B"));
        // M-3 has the pacemaker type, so it is refused as the wrong instrument type.
        Assert.Equal(PopUpNames.SignUpInvalidInstrumentTypePopUp, await SignUp("hal@example.com", "PMB333333B"));
        // RLA111111A belongs to P-1, which already has an account.
        Assert.Equal(PopUpNames.SignUpAccountNotCreatedPopUp, await SignUp("hal@example.com", "RLA111111A"));
        // None of the refused attempts created an account on M-2.
        Assert.Null(Server.Patients["M-2"].Account);
    }

    [Fact]
    public void TheSignUpPagesEnableNextOnlyForValidEntries()
    {
        TestApp.StartPhone(TestApp.NewFolder());

        var name = ViewModelLocator.Resolve<EnterNameViewModel>();
        // A blank first name and one of 51 characters both keep Next off, while a short name turns
        // it on.
        name.FirstNameText = "   ";
        name.LastNameText = "Hale";
        Assert.False(name.IsNextButtonFocused);
        name.FirstNameText = new string('G', 51);
        Assert.False(name.IsNextButtonFocused);
        name.FirstNameText = "Gus";
        Assert.True(name.IsNextButtonFocused);

        var signUp = ViewModelLocator.Resolve<SignUpViewModel>();
        signUp.EmailText = "gus@example.com";
        signUp.IsEmailValid = true;
        // Each weak password breaks one rule: length, an upper-case letter, a lower-case letter,
        // or a digit. ValidateSignUpEmailAndPassword returns true while any entry is invalid and
        // shows that field's tooltip.
        foreach (var weak in new[] { "Short1A", "alllower2026", "ALLUPPER2026", "NoDigitsHere" })
        {
            signUp.PasswordText = weak;
            Assert.True(signUp.ValidateSignUpEmailAndPassword());
            Assert.True(signUp.IsPasswordToolTipVisible);
        }

        signUp.PasswordText = "Secure2026";
        signUp.IsEmailValid = false;
        Assert.True(signUp.ValidateSignUpEmailAndPassword());
        Assert.True(signUp.IsEmailToolTipVisible);
        Assert.False(signUp.IsPasswordToolTipVisible);
        signUp.IsEmailValid = true;
        // It returns false only when both the address and the password are valid.
        Assert.False(signUp.ValidateSignUpEmailAndPassword());

        // Three letters, three digits, three digits, a letter, typed a key at a time; a part in
        // error is emptied and typed again.
        var serialNumber = ViewModelLocator.Resolve<DeviceSerialNumberViewModel>();
        // Each part pairs its text setter with the text-changed handler that the page runs on
        // every key.
        var parts = new (Action<string> Set, Action Check)[]
        {
            (text => serialNumber.DsnTextThreeCharacterEntry = text, serialNumber.This_DSN_Entry_1_TextChanged),
            (text => serialNumber.DsnTextThreeNumberEntry1 = text, serialNumber.This_DSN_Entry_2_TextChanged),
            (text => serialNumber.DsnTextThreeNumberEntry2 = text, serialNumber.This_DSN_Entry_3_TextChanged),
            (text => serialNumber.DsnTextOneCharacterEntry = text, serialNumber.This_DSN_Entry_4_TextChanged),
        };
        // Replays typing by setting every prefix from empty to the full text and running the
        // part's handler after each one. For RL1 that is "", R, RL and RL1.
        void Key(int part, string text)
        {
            for (var length = 0; length <= text.Length; length++)
            {
                parts[part - 1].Set(text[..length]);
                parts[part - 1].Check();
            }
        }

        Key(1, "RL1");
        // A digit in the three-letter part shows its tooltip and keeps part 2 disabled.
        Assert.True(serialNumber.IsDsnToolTip1Visible);
        Assert.False(serialNumber.IsEnabledTextEntry2);
        Key(1, "RLA");
        Key(2, "12A");
        Assert.True(serialNumber.IsDsnToolTip2Visible);
        Key(2, "123");
        Key(3, "456");
        Key(4, "7");
        // A digit in the final letter part blocks Submit until a letter replaces it.
        Assert.True(serialNumber.IsDsnToolTip4Visible);
        Assert.False(serialNumber.IsSubmitButtonEnable);
        Key(4, "A");
        Assert.True(serialNumber.IsSubmitButtonEnable);
    }

    /// <summary>
    /// From the landing page to the sign-in page.
    /// </summary>
    internal static void ToSignIn(PhoneHost host)
    {
        // The landing page's fourth element leads to the region choice that precedes sign-in.
        host.Tap(4);
        host.Settle();
        ChooseNorthAmerica(host);
    }

    private static void ChooseNorthAmerica(PhoneHost host)
    {
        // The region frame and the acknowledgement box are both tapped before NavigateToLogin.
        Tap(host, "(FrameNA)");
        Tap(host, "(AcknowledgeCheckBox)");
        Tap(host, "(NavigateToLogin)");
    }

    internal static void SignIn(PhoneHost host, string email, string password)
    {
        Type(host, "(Email)", email);
        Type(host, "(Password)", password);
        Tap(host, "(SignIn)");
    }

    private static void EnterSerialNumber(PhoneHost host, params string[] parts)
    {
        // Each part goes into DsnEntry1 to DsnEntry4 in order, then Next submits the serial.
        for (var part = 0; part < parts.Length; part++)
        {
            Type(host, $"(DsnEntry{part + 1})", parts[part]);
        }

        Tap(host, "(NextButton)");
    }
}
