/*
 * Tests PatientMessageAggregateService, which gathers patient messages from several
 * IPatientMessageService adapters and merges them into one paged list with an unread count. The
 * first test wires three adapters to one local server: app notifications, transmission history and
 * the MLife inbox. Each adapter gets its own repository from a shared factory. That test then
 * opens a message and watches the count drop. The second test shows that GetPagedMessage returns
 * nothing when either of its two flags is false. Every call also takes a UserAccountState that
 * carries the message box and tenant ids.
 */
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink;
using Pelvitix.PellaRel.Domain.MLifeInboxProvider.MLifeInbox;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Domain.TransmissionHistoryProvider.TransmissionHistory;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Network;
using Pelvitix.PellaRel.Infrastructure.Repository;

namespace Pelvitix.PellaRel.Tests;

public class PatientMessagingTests
{
    [Fact]
    public async Task MessagesOfTheThreeSourcesAreMergedNewestFirstAndPagedWithTheUnreadCount()
    {
        // There are three inbox messages: an unread one from today, a read one 5000 days old, and
        // an unread French one from yesterday. The filter below asks for English.
        var messages = "[" + string.Join(",",
            PatientData.MLifeMessage("11111111-1111-1111-1111-111111111111", 0, "Unread", "Newest"),
            PatientData.MLifeMessage("22222222-2222-2222-2222-222222222222", 5000, "Read", "Oldest"),
            PatientData.MLifeMessage("33333333-3333-3333-3333-333333333333", 1, "Unread", "French", "fr")) + "]";
        // Two notifications with different enable times. The page expects the newer one before the
        // older one, and both behind today's inbox message.
        var notifications = "[" + AppNotificationTests.Notification(1, enabled: "2021-01-01T00:00:00Z") + "," + AppNotificationTests.Notification(2, enabled: "2022-01-01T00:00:00Z") + "]";
        // Both files are served at once, so every adapter reads from the same server.
        await using var server = await ServerFixture.StartAsync(("patients.json", PatientData.Patient(messages: messages)), ("notifications.json", notifications));
        var factory = TestApp.NewRepositoryFactory();
        var network = new NetworkService();
        var gateways = new CareLinkGateways(network);
        var appMessengerAdapter = new AppMessengerPatientMessageAdapter(new AppMessenger(factory.GetRepository(RepositoryContext.NotificationProvider), network, new KeyValueStorage()), null);
        var transmissionAdapter = new TransmissionHistoryPatientMessagingAdapter(new TransmissionHistoryService(gateways, factory.GetRepository(RepositoryContext.TransmissionHistoryProvider)));
        var mLifeAdapter = new MLifeInboxAdapter(new MLifeInboxService(factory.GetRepository(RepositoryContext.MLifeInboxProvider), network));
        // The adapters are queried as a group, and their results are merged into a single list.
        var aggregate = new PatientMessageAggregateService(new List<IPatientMessageService> { appMessengerAdapter, transmissionAdapter, mLifeAdapter })
        {
            // Page 1 of size 3 keeps the first three merged messages. The language, region and
            // phone fields decide which messages are kept at all.
            MessageFilters = new MessageFilter
            {
                SupportedLanguage = "en", CareLinkRegion = "NorthAmericaMasked", CurrentOS = OSType.Android, OSVersion = new Version(14, 0), DeviceModelName = "Pixel 8",
                PaginationFilter = new PaginationFilter(1, 3),
            },
        };
        // The message box and tenant ids match the served patient record.
        var account = new UserAccountState(new KeyValueStorage());
        await account.UpdateMessageBoxID("MB-7");
        await account.UpdateTenantID("T-7");

        // The trigger source and both flags set to true let the adapters fetch.
        var page = await aggregate.GetPagedMessage(TestApp.Patient(PatientData.PatientId, server.Url), TriggerEventSource.AppMovedToForeground, true, true, DeviceType.Boston_Scientific_LINQII, account, CancellationToken.None);

        // The merged list is ordered newest first, so today's inbox message leads and the older
        // notification comes last.
        Assert.Equal(new[] { "Newest", "Notice 2", "Notice 1" }, page.Select(m => m.Title.Value));
        Assert.Equal("Body of Newest", page[0].Preview.Value);
        Assert.Equal(3, aggregate.UnreadMessageCount.Value);
        // GetMessages holds every merged message, four here, while the page keeps only the first
        // three.
        Assert.Equal(4, aggregate.GetMessages().Count());
        Assert.Equal(MessageUrgency.Urgent, aggregate.GetPrioritiesForBannerToDisplay());

        // The page item's Source and Id together select the message whose detail is loaded.
        var detail = await aggregate.GetMessageDetail(page[0].Source, page[0].Id, null, account);

        Assert.Contains("<p>Body of Newest</p>", detail.Body);
        // Opening the detail lowered the unread count from 3 to 2 without another page call.
        Assert.Equal(2, aggregate.UnreadMessageCount.Value);
    }

    [Fact]
    public async Task NothingIsFetchedWithoutNetworkOrSignedInUser()
    {
        // One unread inbox message, so a call that is allowed to fetch returns exactly one.
        await using var server = await ServerFixture.StartAsync(("patients.json", PatientData.Patient(messages: "[" + PatientData.MLifeMessage("44444444-4444-4444-4444-444444444444", 0, "Unread") + "]")));
        var mLifeAdapter = new MLifeInboxAdapter(new MLifeInboxService(TestApp.NewRepositoryFactory().GetRepository(RepositoryContext.MLifeInboxProvider), new NetworkService()));
        // No MessageFilters are set on this aggregate.
        var aggregate = new PatientMessageAggregateService(new List<IPatientMessageService> { mLifeAdapter });
        var account = new UserAccountState(new KeyValueStorage());
        await account.UpdateMessageBoxID("MB-7");
        await account.UpdateTenantID("T-7");
        var identity = TestApp.Patient(PatientData.PatientId, server.Url);

        // With either flag false the page is empty, even though the server holds a message. Only
        // the third call, with both flags true, returns it.
        Assert.Empty(await aggregate.GetPagedMessage(identity, TriggerEventSource.AppMovedToForeground, false, true, DeviceType.Boston_Scientific_LINQII, account, CancellationToken.None));
        Assert.Empty(await aggregate.GetPagedMessage(identity, TriggerEventSource.AppMovedToForeground, true, false, DeviceType.Boston_Scientific_LINQII, account, CancellationToken.None));
        Assert.Single(await aggregate.GetPagedMessage(identity, TriggerEventSource.AppMovedToForeground, true, true, DeviceType.Boston_Scientific_LINQII, account, CancellationToken.None));
    }
}
