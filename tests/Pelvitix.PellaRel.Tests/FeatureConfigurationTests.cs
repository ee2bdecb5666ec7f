/*
 * Synchronises the feature configuration from a local server. It checks the menu, dashboard and
 * PDS settings served for a device type, and that a new service restores the saved parameters. The
 * parameters are set before synchronising. A second synchronisation on the same day is expected to
 * download nothing and notify nobody.
 */
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.DataProvider.ConfigurationDataProvider;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;

namespace Pelvitix.PellaRel.Tests;

public class FeatureConfigurationTests
{
    /// <summary>
    /// The menu items are listed out of DisplayIndex order, and the feature resource swaps the
    /// symptom tile's text key for LINQ II devices only.
    /// </summary>
    private const string Configuration = """
        { "NavigationItems": { "ItemsVersion": "3",
            "MenuItems": [
              { "ID": "SettingsView", "DisplayIndex": 2, "TextKey": "menu_settings", "IconPath": "settings.png", "Context": [4] },
              { "ID": "HomeView", "DisplayIndex": 1, "TextKey": "menu_home", "IconPath": "home.png", "Context": [4] },
              { "ID": "AboutView", "DisplayIndex": 3, "TextKey": "menu_about", "IconPath": "about.png", "Context": [1, 4] } ],
            "DashboardItems": [
              { "ID": "SymptomMarkingOption", "DisplayIndex": 1, "TextKey": "tile_symptom", "IconPath": "symptom.png" },
              { "ID": "VitalSigns", "DisplayIndex": 2, "TextKey": "tile_vitals", "IconPath": "vitals.png" } ] },
          "FeatureResource": { "Version": "3", "FeatureId": {
              "tile_symptom": [ { "Value": "tile_symptom_linq", "DeviceType": ["Boston_Scientific_LINQII"] } ] } },
          "PdsConfiguration": { "ExpiryTimeInMins": 15, "OldestFetchedDate": "2025-06-01T00:00:00Z" } }
        """;

    [Fact]
    public async Task TheConfigurationIsSynchronisedOnceADayAndServesMenuAndDashboardForTheDevice()
    {
        await using var server = await ServerFixture.StartAsync(("featureconfiguration.json", Configuration));
        var service = new FeatureConfigurationService(new CloudProvider());
        var linq = new FlexConfigurationParameters(DeviceType.Boston_Scientific_LINQII, "US", "1.0", "14");
        var notified = 0;
        service.UpdatedEnabledFeatures.Subscribe(_ => notified++);
        // Clearing the last update time lets the first synchronisation run even if one already ran
        // today.
        service.ResetLastUpdatedTime();
        service.UpdateFeatureConfigurationParameters(linq);

        Assert.True(await service.SynchronizeFeatureConfigurationAsync());
        Assert.False(await service.SynchronizeFeatureConfigurationAsync());
        Assert.Equal(1, notified);

        // Items come back sorted by DisplayIndex: home 1, settings 2, about 3. For the
        // unauthorized context only About is expected, the one item with a wider Context list.
        Assert.Equal(new[] { "menu_home", "menu_settings", "menu_about" }, service.GetMenuItems(linq, MenuContexts.AuthorizedFull).Select(m => m.TextKey));
        Assert.Equal(new[] { FeatureIdentifier.AboutView }, service.GetMenuItems(linq, MenuContexts.Unauthorized).Select(m => m.ID));
        Assert.Equal(new[] { "tile_symptom_linq", "tile_vitals" }, service.GetDashboardItems(linq).Select(t => t.TextKey));
        // A device type outside the resource's list loses the symptom tile altogether rather than
        // keeping its default text.
        Assert.Equal(new[] { FeatureIdentifier.VitalSigns }, service.GetDashboardItems(new FlexConfigurationParameters(DeviceType.Vitatron_ICD, "US", "1.0", "14")).Select(t => t.ID));
        Assert.Equal(15, service.GetPDSConfiguration(linq).ExpiryTimeInMins);

        var restarted = new FeatureConfigurationService(new CloudProvider());
        // The restarted service is expected to find the parameters saved in the database and to
        // report the stored configuration as an update.
        restarted.RestoreSavedFlexConfigurationParametersFromDB();
        Assert.True(await restarted.GetCurrentConfigurationAndNotifyIfThereIsUpdate(restarted.GetFeatureConfigurationParameters()));
        Assert.Equal(5, (await restarted.GetEnabledServices(linq)).Count);
    }
}
