/*
 * Checks that onboarding statuses written through one provider are read back by a second provider
 * built on the same repository factory, and that clearing and disabling the tour change every
 * workflow. It also checks that the allowed-device list served as allowedlist.json is read into
 * device models with their minimum OS versions.
 */
using Pelvitix.PellaRel.Domain.ClinicProvider.ApiResult;
using Pelvitix.PellaRel.Domain.ClinicProvider.TormeVia;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Infrastructure.Network;

namespace Pelvitix.PellaRel.Tests;

public class OnboardingAndAllowedListTests
{
    [Fact]
    public void OnboardingStatusIsKeptPerWorkflow()
    {
        var factory = TestApp.NewRepositoryFactory();
        var provider = new OnboardingStatusProvider(factory);

        provider.SetOnboardingStatus(OnboardingWorkflow.Messages, OnboardingStatus.Completed);
        provider.SetPdsOnboardingStatus(OnboardingStatus.Completed);
        // A second provider over the same factory reads back what the first one stored, not what
        // the first instance holds.
        var reopened = new OnboardingStatusProvider(factory);

        Assert.Equal(OnboardingStatus.Completed, reopened.GetOnboardingStatus(OnboardingWorkflow.Messages));
        // SetPdsOnboardingStatus is checked through the Pds_TransmissionLog workflow, while
        // HomeScreen, which was never set, reads as NotStarted.
        Assert.Equal(OnboardingStatus.Completed, reopened.GetOnboardingStatus(OnboardingWorkflow.Pds_TransmissionLog));
        Assert.Equal(OnboardingStatus.NotStarted, reopened.GetOnboardingStatus(OnboardingWorkflow.HomeScreen));

        Assert.True(reopened.ClearOnboardingStatus());
        // Clearing through the reopened provider is seen by the first provider too, because both
        // read the same storage.
        Assert.Equal(OnboardingStatus.NotStarted, provider.GetOnboardingStatus(OnboardingWorkflow.Messages));

        provider.DisableOnboardingTour();
        Assert.All(Enum.GetValues<OnboardingWorkflow>(), workflow => Assert.Equal(OnboardingStatus.Completed, provider.GetOnboardingStatus(workflow)));
    }

    [Fact]
    public async Task TheAllowedDeviceListIsRead()
    {
        await using var server = await ServerFixture.StartAsync(("allowedlist.json", """{ "SupportedDevices": [ { "Model": "Pixel 8", "MinOS": "13" }, { "Model": "Pixel 7", "MinOS": "12.1" }, { "Model": "Pixel 6", "MinOS": null } ] }"""));

        var result = await new TormeVias(new NetworkService()).GetAllowedListedDevices();

        Assert.Equal(ApiCallStatus.Success, result.Status);
        // The served MinOS "13" comes back as 13.0, "12.1" stays as it is, and a null MinOS gives
        // an empty string.
        Assert.Equal(new[] { "Pixel 8:13.0", "Pixel 7:12.1", "Pixel 6:" }, result.ResultData.SupportedDevices.Select(d => d.Model + ":" + d.MinimumOSVersion));
    }
}
