/*
 * Drives the landing page's phone-settings checks from end to end. Each test switches named
 * settings on the host, then either brings the app back to the foreground or calls the page's
 * check directly. It then reads which popup the popup service shows, or which statuses reach a
 * callback. The constructor resets every setting and removes all popups, so each test starts with
 * no failing check on the host that the class fixture shares. Popup reads and removals run on the
 * host's loop, and Printed captures the console lines the host prints for the phone's own actions.
 */
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.Stubs.Host;
using static Pelvitix.PellaRel.Tests.SymptomJournalTests;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The phone's settings checks on the landing page, with the phone's settings changed through the
/// host as a user would change them, and the app brought back to the foreground.
/// </summary>
public class PlatformCheckTests : IClassFixture<StartedApp>
{
    private readonly PhoneHost _host;

    public PlatformCheckTests(StartedApp app)
    {
        _host = app.Host;
        // Every named setting starts on except low-power and low-data, which start off; the tests
        // treat this as the state in which no check fails.
        foreach (var name in PhoneSettings.Names)
        {
            _host.Set(name, name is not ("low-power" or "low-data"));
        }

        // Popups left by an earlier test on the shared host would otherwise be read as this test's
        // result.
        _host.Loop.Run(() =>
        {
            PopUps.RemoveAllPopup();
            return true;
        });
    }

    private static IPopUpService PopUps => ViewModelLocator.Resolve<IPopUpService>();

    /// <summary>
    /// Read on the host's loop, like every popup service call in this class.
    /// </summary>
    private PopUpNames PopUp => _host.Loop.Run(() => PopUps.GetCurrentPopup());

    [Fact]
    public void TheFirstFailedCheckWinsTheSignInCheckLeavesOutBluetoothAndNotificationsWaitForAResume()
    {
        _host.Set("bluetooth", false);
        _host.Set("battery-optimization", false);
        // With both Bluetooth and battery optimisation off, only the popup of the first failed
        // check, Bluetooth, is shown.
        Resume();
        Assert.Equal(PopUpNames.BluetoothOffPopUp, PopUp);

        _host.Loop.Run(() =>
        {
            PopUps.RemoveAllPopup();
            return true;
        });
        // This tap runs the sign-in check; Bluetooth is left out of it, so battery optimisation is
        // the first failure it finds.
        _host.Tap(4);
        _host.Settle();
        Assert.Equal(PopUpNames.IgnoreBatteryOptimizationPopUp, PopUp);

        _host.Set("bluetooth", true);
        _host.Set("notifications", false);
        // With isResume false the notifications failure is passed over and the battery popup shows
        // again. With isResume true the notifications failure is reported through either of its
        // two popups.
        CheckAsAfterALaunch(isResume: false);
        Assert.Equal(PopUpNames.IgnoreBatteryOptimizationPopUp, PopUp);
        CheckAsAfterALaunch(isResume: true);
        Assert.Contains(PopUp, new[] { PopUpNames.NotificationsRequiredPopup, PopUpNames.NotificationPermissionOffSettingPopUp });
    }

    [Fact]
    public void AFailureWithoutAPopupOfItsOwnIsHandedToTheCaller()
    {
        _host.Set("location", false);
        var statuses = CheckForTheCaller();

        // Location has no popup of its own, so its status goes to the callback and the popup
        // service shows None.
        Assert.Equal(new[] { PlatformCheckStatus.PLATFORM_CHECK_STATUS_LOCATION_DISABLED }, statuses);
        Assert.Equal(PopUpNames.None, PopUp);
    }

    [Fact]
    public void ACheckWaitingOnItsPopupHandsItsStatusToTheCallerWhenTheAppComesBackWithTheSettingFixed()
    {
        _host.Set("battery-optimization", false);
        var statuses = CheckForTheCaller();
        Assert.Equal(PopUpNames.IgnoreBatteryOptimizationPopUp, PopUp);

        _host.Set("battery-optimization", true);
        Resume();
        // The list holds only SUCCESS, so nothing reached the callback while the battery popup was
        // up. The status was handed over only after the setting was fixed and the app resumed.
        Assert.Equal(new[] { PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS }, statuses);
    }

    [Fact]
    public void BluetoothOffShowsItsPopupWhoseButtonOpensTheSettingsAndADeniedPermissionIsAskedForOnce()
    {
        _host.Set("bluetooth", false);
        Resume();
        Assert.Equal(PopUpNames.BluetoothOffPopUp, PopUp);
        // The label text picks the popup's button, and -1 takes its last match on the screen; the
        // printed line is the host's sign that the phone's settings opened.
        Assert.Contains("(the phone opens its settings)", Printed(() => Tap(_host, "(CancelButtonText)", -1)));
        Assert.Equal(PopUpNames.None, PopUp);

        _host.Set("bluetooth", true);
        Resume();
        Assert.Equal(PopUpNames.None, PopUp);

        _host.Set("bluetooth-permission", false);
        // On the first resume with the permission denied, the phone asks for it and then the app's
        // settings open; the second resume must not ask again.
        var printed = Printed(Resume);
        Assert.Contains("(the phone asks for the bluetooth-permission: denied)", printed);
        Assert.Contains("(the phone opens the app's settings)", printed);
        Assert.DoesNotContain("(the phone asks", Printed(Resume));
    }

    [Fact]
    public void ADeniedLocationPermissionShowsItsPopupWhoseSettingsButtonOpensTheAppsSettings()
    {
        _host.Set("location-permission", false);
        Resume();
        Assert.Equal(PopUpNames.AndroidQAndHigherAppLocationPermissionSettingsPopUp, PopUp);
        Assert.Contains("(the phone opens the app's settings)", Printed(() => Tap(_host, "(OpenMySettingsLabel)", -1)));
        Assert.Equal(PopUpNames.None, PopUp);

        _host.Set("location-permission", true);
        Resume();
        Assert.Equal(PopUpNames.None, PopUp);
    }

    [Fact]
    public void BatteryOptimisationShowsItsPopupWhoseButtonAsksThePhoneAndChecksAgainWhenAllowed()
    {
        _host.Set("battery-optimization", false);
        Resume();
        Assert.Equal(PopUpNames.IgnoreBatteryOptimizationPopUp, PopUp);
        // The first tap opens the phone's settings while the setting is still off, so the next
        // resume shows the popup again. Tapping after allowing it closes the popup without another
        // resume.
        Assert.Contains("(the phone opens its battery optimisation settings for the app)", Printed(() => Tap(_host, "(healthkit_next)", -1)));
        Assert.Equal(PopUpNames.None, PopUp);

        Resume();
        Assert.Equal(PopUpNames.IgnoreBatteryOptimizationPopUp, PopUp);
        _host.Set("battery-optimization", true);
        Tap(_host, "(healthkit_next)", -1);
        Assert.Equal(PopUpNames.None, PopUp);
    }

    [Fact]
    public void NotificationsOffAskOnceThenShowTheSettingsPopup()
    {
        _host.Set("notifications", false);
        Resume();
        Assert.Equal(PopUpNames.NotificationsRequiredPopup, PopUp);
        // The first Ok makes the phone ask for notifications, and the host denies the request.
        // After that, a resume shows the settings popup instead of asking again.
        Assert.Contains("(the phone asks for the notifications: denied)", Printed(() => Tap(_host, "(Ok)", -1)));
        Tap(_host, "(Ok)", -1);
        Assert.Equal(PopUpNames.None, PopUp);

        Resume();
        Assert.Equal(PopUpNames.NotificationPermissionOffSettingPopUp, PopUp);
        Assert.Contains("(the phone opens its settings)", Printed(() => Tap(_host, "(BackgroundAppRefreshSetttings)", -1)));
        Assert.Equal(PopUpNames.None, PopUp);

        _host.Set("notifications", true);
        Resume();
        Assert.Equal(PopUpNames.None, PopUp);
    }

    /// <summary>
    /// Settling after the resume lets the checks it starts show their popup before a test reads it.
    /// </summary>
    private void Resume()
    {
        _host.Resume();
        _host.Settle(5);
    }

    /// <summary>
    /// The current page checks the settings for a caller; the list collects what the check hands back.
    /// </summary>
    private List<PlatformCheckStatus> CheckForTheCaller()
    {
        var statuses = new List<PlatformCheckStatus>();
        var page = _host.CurrentViewModel;
        // statuses.Add is the callback that collects what the check hands back, and the second
        // argument starts the check with an empty status list.
        _host.Loop.Run(() => page.PerformPlatformStatusCheckAsync(statuses.Add, new List<PlatformCheckStatus>()));
        _host.Settle();
        return statuses;
    }

    /// <summary>
    /// Calls the page's result handler directly with a null result and an empty status list, the
    /// way a check ends after a launch or a resume. Popups are removed first, so only what this
    /// call shows is read.
    /// </summary>
    private void CheckAsAfterALaunch(bool isResume)
    {
        var page = _host.CurrentViewModel;
        _host.Loop.Run(() =>
        {
            PopUps.RemoveAllPopup();
            page.HandlePlatformStatusCheckResult(null, new List<PlatformCheckStatus>(), isResume);
            return true;
        });
        _host.Settle(5);
    }

    /// <summary>
    /// Swaps Console.Out for a StringWriter while the action runs, so the host's printed lines can
    /// be asserted. The finally block puts the old writer back even when the action throws, so
    /// later tests print normally.
    /// </summary>
    internal static string Printed(Action action)
    {
        var console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }

        return printed.ToString();
    }
}
