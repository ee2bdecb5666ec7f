/*
 * Drives AppMessenger against a local server that serves a notifications file. It checks which
 * notices survive the phone's filters and how many are unread. It also checks that read flags
 * survive a second download and a new messenger built on the same repository. Notices are written
 * as JSON text by Notification, and PhoneFilters describes the phone they are matched against.
 */
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;

namespace Pelvitix.PellaRel.Tests;

public class AppNotificationTests
{
    /// <summary>
    /// Builds one notice whose defaults all match PhoneFilters: the region, an Android model and a
    /// window running from the past into the future; only even ids are marked urgent.
    /// </summary>
    internal static string Notification(int id, string region = "NorthAmericaMasked", string type = "Generic", string enabled = "2020-01-01T00:00:00Z", string disabled = "2090-01-01T00:00:00Z", string model = "Pixel 8") => $$"""
        { "MessageId": {{id}}, "DateEnabled": "{{enabled}}", "DateDisabled": "{{disabled}}", "TypeOfMessage": "{{type}}", "IsSharable": false, "IsUrgent": {{(id % 2 == 0 ? "true" : "false")}},
          "Body": [ { "Language": "en", "Title": "Notice {{id}}", "NotificationBodies": [ { "Header": "Header {{id}}", "Content": "Content of notice {{id}}",
                      "Links": [ { "Url": "https://example.org/{{id}}", "DisplayText": "More", "TypeOfLink": "External" } ] } ] } ],
          "MessageTags": { "OS": [ { "TypeOfOperatingSystem": "Android", "MinOS": "10.0", "MaxOS": "99.0", "DeviceModels": ["{{model}}"] } ],
                           "SupportedLanguages": ["en"], "CareLinkRegions": ["{{region}}"], "MonitorType": "ALL" } }
        """;

    internal static NotificationFilters PhoneFilters() => new()
    {
        SupportedLanguage = "en", CareLinkRegion = "NorthAmericaMasked", CurrentOS = OSType.Android, OSVersion = new Version(14, 0), DeviceModelName = "Pixel 8",
    };

    [Fact]
    public async Task NotificationsAreDownloadedFilteredAndKeptWithTheirReadFlags()
    {
        // Notice 3 misses on region and notice 4 on device model. Notice 5 has a window that ends
        // before it begins, so only 1, 2 and 6 are expected to be kept.
        var notifications = "[" + string.Join(",", Notification(1), Notification(2), Notification(3, region: "EuropeMasked"), Notification(4, model: "Other phone"),
            Notification(5, enabled: "2030-01-01T00:00:00Z", disabled: "2020-01-01T00:00:00Z"), Notification(6, type: "NonDismissibleCard")) + "]";
        await using var server = await ServerFixture.StartAsync(("notifications.json", notifications));
        var repository = TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.NotificationProvider);
        var messenger = new AppMessenger(repository, new NetworkService(), new KeyValueStorage()) { NotificationFilters = PhoneFilters() };
        var updates = 0;
        // Counts pushes on UpdatedAppNotifications so the test can tell that one download raises
        // exactly one update.
        messenger.UpdatedAppNotifications.Subscribe(_ => updates++);

        await messenger.FetchMessagesFromCloud();

        Assert.Equal(1, updates);
        Assert.Equal(new[] { 1, 2, 6 }, messenger.GetMessagesByTagAndDate(DateTime.UtcNow, PhoneFilters()).Select(m => m.MessageId));
        Assert.Equal(6, messenger.GetNonDismissibleMessagesByTagAndDate(DateTime.UtcNow, PhoneFilters()).MessageId);
        Assert.Equal(3, messenger.UnreadMessageCount.Value);
        // A notice that was filtered out cannot be fetched by id either.
        Assert.Null(messenger.GetMessageDetails(5));
        Assert.True(messenger.GetLastDateTimeJsonDownloaded() > DateTime.UtcNow.AddMinutes(-1));

        messenger.UpdateMessageStatusToRead(2);
        // The second download must not reset notice 2 to unread. The new messenger reads the flags
        // back from the shared repository, leaving two of the three kept notices unread.
        await messenger.FetchMessagesFromCloud();
        var reopened = new AppMessenger(repository, new NetworkService(), new KeyValueStorage()) { NotificationFilters = PhoneFilters() };

        Assert.Equal(2, reopened.UnreadMessageCount.Value);
        Assert.True(reopened.GetMessageDetails(2).IsRead);
        Assert.False(reopened.GetMessageDetails(1).IsRead);
    }
}
