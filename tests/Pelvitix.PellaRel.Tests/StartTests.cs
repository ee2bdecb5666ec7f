/*
 * Starts one app on a host phone for the class fixture, against a server holding one patient. The
 * tests check the first screens, the navigation service's stack operations and modal page sheets.
 * They also check the loading chain's decision for a new user, a signed-in user and an app below
 * the served minimum version, and how a finished loading result is handled. All tests share the
 * fixture's host and so its navigation stack, which is why most of them begin with
 * ReInitializeAsync. Navigation calls run on the host's loop through TestApp.Run.
 */
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Loading;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Interfaces;
using Pelvitix.PellaRel.Application.Core.Services.Loading.Strategy;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.Configuration.AppConfiguration;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.Stubs.Host;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The app started as the phone's host starts it, against the stand-in server.
/// </summary>
public sealed class StartedApp : IAsyncLifetime
{
    /// <summary>
    /// Served version data, which one loading test changes to raise the minimum app version.
    /// </summary>
    public const string Version = """{ "Android": { "MinimumAppVersion": "1.0.0", "MaximumOSVersion": "15.0" } }""";
    public const string AllowedList = """{ "SupportedDevices": [ { "Model": "Pixel 8", "MinOS": "13" } ] }""";
    /// <summary>
    /// One patient, P-1001, whose transmissions, heart rate and activity are placed by DaysAgo
    /// relative to the day the tests run.
    /// </summary>
    public const string Patients = """[ { "PatientId": "P-1001", "MessageBoxId": "MB-1", "TenantId": "T-1", "Transmissions": [ { "DaysAgo": 1 } ], "HeartRate": [ { "DaysAgo": 2, "Day": 75, "Night": 60 }, { "DaysAgo": 1, "Day": 72, "Night": 58 } ], "Activity": [ { "DaysAgo": 3, "Minutes": 90 }, { "DaysAgo": 2, "Minutes": 140 }, { "DaysAgo": 1, "Minutes": 185 } ] } ]""";

    internal ServerFixture Server { get; private set; }

    public PhoneHost Host { get; private set; }

    /// <summary>
    /// The server is started first, so it is up when the phone's app starts in its own new folder.
    /// </summary>
    public async Task InitializeAsync()
    {
        Server = await ServerFixture.StartAsync(Patients);
        Host = TestApp.StartPhone(TestApp.NewFolder());
    }

    public async Task DisposeAsync() => await Server.DisposeAsync();
}

public class StartTests : IClassFixture<StartedApp>
{
    private readonly StartedApp _app;

    public StartTests(StartedApp app)
    {
        _app = app;
    }

    private static INavigationService Navigation => ViewModelLocator.Resolve<INavigationService>();

    [Fact]
    public void ANewUserLandsOnSignUpSignInAndSetUpYourDeviceOpensBeforeYouBegin()
    {
        var host = _app.Host;
        // A fresh app with no saved cartridge lands on sign-up/sign-in.
        Assert.IsType<SignUpSignInViewModel>(host.CurrentViewModel);

        // The tapped element is the set-up-your-device button, which opens BeforeYouBegin; Back
        // then returns to sign-up/sign-in.
        host.Tap(5);
        host.Settle();
        Assert.IsType<BeforeYouBeginViewModel>(host.CurrentViewModel);

        host.Back();
        host.Settle();
        Assert.IsType<SignUpSignInViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public void TheNavigationServiceFindsViewsByNameAndGoesBackUpToAScreen()
    {
        var host = _app.Host;
        // ReInitializeAsync resets the shared stack, so pages left by other tests do not change
        // the outcome.
        Run(() => Navigation.ReInitializeAsync<SignUpSignInViewModel>());
        Run(() => Navigation.NavigateToAsync<BeforeYouBeginViewModel>());
        Run(() => Navigation.NavigateToAsync<OnboardingViewModel>());
        // Navigating to OnboardingViewModel here leaves BeforeYouBegin as the current view model,
        // and the test expects that.
        Assert.IsType<BeforeYouBeginViewModel>(host.CurrentViewModel);

        Run(() => Navigation.NavigateToAsync<SignUpSignInViewModel>());
        // No splash page was pushed since ReInitializeAsync, and removing up to it leaves
        // SignUpSignIn on top.
        Run(() => Navigation.RemoveUpToAsync<SplashScreenViewModel>());
        Assert.IsType<SignUpSignInViewModel>(host.CurrentViewModel);

        // The stack is SignUpSignIn, BeforeYouBegin, SignUpSignIn. Removing up to BeforeYouBegin
        // pops the top page and keeps the page below it as the previous page.
        Run(() => Navigation.RemoveUpToAsync<BeforeYouBeginViewModel>());
        Assert.IsType<BeforeYouBeginViewModel>(host.CurrentViewModel);
        Assert.IsType<SignUpSignInViewModel>(Navigation.PreviousPageViewModel);
    }

    [Fact]
    public void AModalPageSheetReportsTheButtonThatClosedIt()
    {
        var pressed = new List<PopupButtonId>();
        Run(() => Navigation.ReInitializeAsync<SignUpSignInViewModel>());
        // pressed.Add is the callback that receives the button id when the sheet closes.
        Run(() => Navigation.NavigateToModalAsync<BeforeYouBeginViewModel>(null, pressed.Add));
        var sheet = Assert.IsType<BeforeYouBeginViewModel>(_app.Host.CurrentViewModel);
        Assert.True(Navigation.IsModalExistsInStack(typeof(BeforeYouBeginViewModel)));

        // The sheet records PopupButton2, and closing the modal hands that id to the callback
        // once.
        sheet.PopupButtonHandler(PopupButtonId.PopupButton2);
        Run(() => Navigation.CloseModalAsync());

        Assert.Equal(new[] { PopupButtonId.PopupButton2 }, pressed);
        Assert.IsType<SignUpSignInViewModel>(_app.Host.CurrentViewModel);
    }

    [Fact]
    public async Task TheLoadingChainDecidesForANewUserASignedInUserAndATooOldApp()
    {
        var newUser = await Evaluate();
        // With no saved cartridge the chain decides LoggedOut and carries no cartridge.
        Assert.Equal(NavigationAction.LoggedOut, newUser.NavigationAction);
        Assert.Null(newUser.CareLinkCartridge);

        // Saving a cartridge for P-1001 at the server's URL makes the user signed in. The finally
        // block clears it, so later tests in the class see a new user again.
        CartridgeRepository.SaveCarelinkCartridgeToRepository(TestApp.Cartridge(DeviceType.Orion, "P-1001", _app.Server.Url));
        try
        {
            var signedIn = await Evaluate();
            Assert.Equal(NavigationAction.Onboarding, signedIn.NavigationAction);
            Assert.Equal(LoadingEvaluationStatus.PassedSoFar, signedIn.LoadingEvaluationStatus);
            Assert.NotNull(signedIn.CareLinkCartridge);
        }
        finally
        {
            CartridgeRepository.SaveCarelinkCartridgeToRepository(null);
        }

        // The second server serves a 9.0 minimum app version together with the allowed list, so
        // the running app is below the minimum.
        await using (await ServerFixture.StartAsync(("version.json", StartedApp.Version.Replace("1.0.0", "9.0")), ("allowedlist.json", StartedApp.AllowedList)))
        {
            Assert.Equal(LoadingEvaluationStatus.AppVersionTooLow, (await Evaluate()).LoadingEvaluationStatus);
        }

        // This points the environment config back at the fixture's server for the tests that run
        // after this one.
        PellaRelEnvironmentConfig.Current = PellaRelEnvironmentConfig.ForServer(_app.Server.Url);
    }

    [Fact]
    public void ALoadingErrorWithADeviceAndNoNotificationKeepsThePlatformStatus()
    {
        var host = _app.Host;
        // A PassedSoFarWithError result with a cartridge and a failed API call is expected to gain
        // an app notification that holds a platform status check result.
        var result = new LoadingEvaluationResult
        {
            LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFarWithError,
            CareLinkCartridge = new CareLinkCartridge(),
            ApiCallResult = new BasicApiResult { Status = ApiCallStatus.ServiceException },
            AreNavigationActionSame = true,
        };
        host.Loop.Run(() =>
        {
            ViewModelLocator.Resolve<IApplicationService>().LoadingProcessCompleted.OnNext(result);
            return true;
        });
        host.Settle(5);
        Assert.NotNull(result.AppNotification?.PlatformStatusCheckResult);

        // Without a device and without an answer, the system is not available.
        Run(() => Navigation.ReInitializeAsync<SignUpSignInViewModel>());
        host.Loop.Run(() =>
        {
            ViewModelLocator.Resolve<IApplicationService>().LoadingProcessCompleted.OnNext(new LoadingEvaluationResult { LoadingEvaluationStatus = LoadingEvaluationStatus.PassedSoFarWithError, AreNavigationActionSame = true });
            return true;
        });
        host.Settle(5);
        Assert.Equal(PopUpNames.SystemTemporarilyUnavailablePopUp, host.Loop.Run(() => ViewModelLocator.Resolve<IPopUpService>().GetCurrentPopup()));
        // Removing the popup keeps it from being read by a later test that shares the host.
        host.Loop.Run(() =>
        {
            ViewModelLocator.Resolve<IPopUpService>().RemoveAllPopup();
            return true;
        });
    }

    /// <summary>
    /// Runs the full loading strategy against whichever server the environment config points at.
    /// </summary>
    private static Task<LoadingEvaluationResult> Evaluate() => ViewModelLocator.Resolve<ILoadingService>().EvaluateAppStatus(new FullLoadingStrategy(), true);

    private void Run(Func<Task> navigation) => TestApp.Run(_app.Host, navigation, 5);
}
