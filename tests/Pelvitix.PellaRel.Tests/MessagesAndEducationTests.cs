/*
 * Drives the patient inbox and education screens end to end. Each test starts a stub server with
 * canned messages, notifications and education content, then starts the phone host on a fresh data
 * folder and signs in. It navigates to a screen and reads the rendered screen as text lines.
 * Helpers find elements by searching those lines and tap them by line index, settling the host
 * after each tap so the next read sees the changed screen. A test that reuses a folder, as the
 * restart test does, sees what the earlier host saved there.
 */
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Pelvitix.PellaRel.Application.Core.Views.Education;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Education;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.Stubs.Host;

namespace Pelvitix.PellaRel.Tests;

/// <summary>
/// The inbox, a message and their walkthroughs, and the education screens, on the phone's host with
/// a signed-in patient.
/// </summary>
public class MessagesAndEducationTests
{
    /// <summary>
    /// Three inbox messages. The inbox test expects the French one never to be listed and the
    /// unread count to be 3, which is Newest plus both notices.
    /// </summary>
    private static readonly string s_Messages = "[" + string.Join(",",
        PatientData.MLifeMessage("11111111-1111-1111-1111-111111111111", 0, "Unread", "Newest"),
        PatientData.MLifeMessage("22222222-2222-2222-2222-222222222222", 3, "Read", "Older"),
        PatientData.MLifeMessage("33333333-3333-3333-3333-333333333333", 1, "Unread", "French", "fr")) + "]";

    /// <summary>
    /// Two notifications with different enabled dates. The inbox lists Notice 2, the later one,
    /// above Notice 1.
    /// </summary>
    private static readonly string s_Notifications = "[" + AppNotificationTests.Notification(1, enabled: "2020-01-01T00:00:00Z") + "," + AppNotificationTests.Notification(2, enabled: "2021-01-01T00:00:00Z") + "]";

    /// <summary>
    /// Six articles in three categories, each category with one software entry and one webpage
    /// entry. Only Transmitting carries an Html page. The Hearts pair is tagged ICDs where the
    /// others carry the default LINQ II tag.
    /// </summary>
    private static readonly string s_Education = "{ \"en\": [" + string.Join(",",
        Entry("Monitor", "software", "monitor"),
        Entry("Transmitting", "webpage", "monitor", "<html><body><p>Hold the phone near the monitor.</p></body></html>"),
        Entry("Symptoms", "software", "symptoms"),
        Entry("Calling", "webpage", "symptoms"),
        Entry("Hearts", "software", "hearts", tags: "\"Americas\", \"ICDs\", \"BYOD\""),
        Entry("Defibrillation", "webpage", "hearts", tags: "\"Americas\", \"ICDs\", \"BYOD\"")) + "] }";

    /// <summary>
    /// Builds one JSON article. The $$ raw string keeps single braces as literal JSON and only
    /// interpolates the double-braced holes. An Html field is appended only when a page is given,
    /// so Entry("Calling", "webpage", "symptoms") has none, which the article test expects to end
    /// in the Code617 popup. The page text goes in unescaped, so it must hold no double quotes.
    /// </summary>
    private static string Entry(string title, string output, string category, string page = null, string tags = "\"Americas\", \"LINQ II\", \"BYOD\"") => $$"""
        { "Title": "{{title}}", "ThumbnailUrl": "http://localhost:5080/media/{{title}}.png", "ContentOutput": ["{{output}}"], "ContentCategory": ["{{category}}"],
          "Tags": [{{tags}}], "ContentPath": "http://localhost:5080/articles/{{title}}", "Description": "About {{title}}"{{(page == null ? "" : $", \"Html\": \"{page}\"")}} }
        """;

    /// <summary>
    /// Null arguments fall back to the class's default messages and education. The notifications
    /// are always the default pair.
    /// </summary>
    private static Task<ServerFixture> StartServerAsync(string messages = null, string education = null) => ServerFixture.StartAsync(
        PatientData.Patient(messages: messages ?? s_Messages), ("notifications.json", s_Notifications), ("education.json", education ?? s_Education));

    /// <summary>
    /// The phone started on the data folder with the patient signed in, after the launch has
    /// brought the messages up to date; the walkthroughs are seen unless asked for.
    /// </summary>
    private static async Task<PhoneHost> StartSignedInAsync(ServerFixture server, string folder, bool walkthroughsSeen = true)
    {
        var host = PhoneHost.Start(folder);
        await PatientData.SignInAsync(server.Url);
        if (walkthroughsSeen)
        {
            // Marking both walkthroughs completed before loading makes the inbox and education
            // open on their own screens. Tests passing walkthroughsSeen false get the walkthrough
            // view models instead.
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Messages, OnboardingStatus.Completed);
            ViewModelLocator.Resolve<IOnboardingStatusProvider>().SetOnboardingStatus(OnboardingWorkflow.Education, OnboardingStatus.Completed);
        }

        // Loading and settling come after sign-in and after the onboarding flags, so the launch
        // runs with the patient already signed in.
        host.StartLoading();
        host.Settle();
        // Fetching as on a move to the foreground means the first screen read already includes the
        // server's messages and notices.
        await ViewModelLocator.Resolve<IApplicationService>().GetMessages(TriggerEventSource.AppMovedToForeground);
        return host;
    }

    private static void Open<TViewModel>(PhoneHost host) where TViewModel : ViewModelBase => TestApp.Run(host, () => ViewModelLocator.Resolve<INavigationService>().NavigateToAsync<TViewModel>());

    /// <summary>
    /// Each line of the rendered screen stands for one element, and a line's index is the number
    /// host.Tap takes, as Find and Tap use it.
    /// </summary>
    internal static string[] Lines(PhoneHost host) => host.Screen().Split(Environment.NewLine);

    /// <summary>
    /// The number of the first element whose line holds the text.
    /// </summary>
    internal static int Find(PhoneHost host, string text) => Array.FindIndex(Lines(host), line => line.Contains(text));

    /// <summary>
    /// Taps the list item that shows the text: the nearest tappable element above it.
    /// </summary>
    internal static void TapItem(PhoneHost host, string text)
    {
        var lines = Lines(host);
        var index = Array.FindIndex(lines, line => line.Contains(text));
        // FindLastIndex searches backward starting at the text's own line. A text on a tappable
        // line therefore taps that line; otherwise it taps the closest tappable line above. The
        // text must be on screen, since a start index of -1 is out of range.
        host.Tap(Array.FindLastIndex(lines, index, line => line.EndsWith("(tap)", StringComparison.Ordinal)));
        // Settling lets the navigation or state change finish before the next screen read.
        host.Settle();
    }

    internal static void Tap(PhoneHost host, string text)
    {
        // Taps the first line holding the text itself, unlike TapItem, so the text must sit on the
        // tappable line.
        host.Tap(Find(host, text));
        host.Settle();
    }

    /// <summary>
    /// Walks the screen top to bottom, keeps for each line the first given title it ends with in
    /// quotes, and drops lines that match none. The result therefore checks both presence and
    /// on-screen order. For example, Titles(host, "Monitor", "Symptoms", "Hearts") gives Monitor
    /// and Symptoms when Hearts is not listed.
    /// </summary>
    private static string[] Titles(PhoneHost host, params string[] titles) => Lines(host).Select(line => titles.FirstOrDefault(title => line.EndsWith($"\"{title}\"", StringComparison.Ordinal))).Where(title => title != null).ToArray();

    private static bool IsMarkedUnread(PhoneHost host, string title)
    {
        var lines = Lines(host);
        var index = Array.FindIndex(lines, line => line.EndsWith($"\"{title}\"", StringComparison.Ordinal));
        var item = Array.FindLastIndex(lines, index, line => line.EndsWith("(tap)", StringComparison.Ordinal));
        // The range item..index includes the tappable line but excludes the title line. The unread
        // mark must therefore be drawn between the item's start and its title. A mark on an
        // earlier item lies above that item's tappable line and is not seen.
        return lines[item..index].Any(line => line.Contains("(UnreadMark)"));
    }

    [Fact]
    public async Task TheInboxListsTheMessagesOfAllSourcesNewestFirstWithUnreadMarksAndSortsByDate()
    {
        await using var server = await StartServerAsync();
        var host = await StartSignedInAsync(server, TestApp.NewFolder());

        Open<MessagesInboxViewModel>(host);

        var titles = new[] { "Newest", "Older", "Notice 2", "Notice 1" };
        // The expected order puts both messages above both notices.
        Assert.Equal(titles, Titles(host, titles));
        Assert.Equal(-1, Find(host, "French"));
        // Three unread items: Newest, Notice 2 and Notice 1. Older is read and the French message
        // is not counted.
        Assert.Contains("Label \"3\" (UnreadMessageCount)", host.Screen());
        Assert.Equal(new[] { true, false, true, true }, titles.Select(title => IsMarkedUnread(host, title)));

        Tap(host, "(DateSort)");

        // Sorting by date reverses the whole list, messages and notices alike.
        Assert.Equal(titles.Reverse(), Titles(host, titles));
    }

    [Fact]
    public async Task OpeningAMessageMarksItReadAndTheUnreadCountStaysDownAfterARestart()
    {
        await using var server = await StartServerAsync();
        var folder = TestApp.NewFolder();
        var host = await StartSignedInAsync(server, folder);
        Open<MessagesInboxViewModel>(host);

        TapItem(host, "\"Newest\"");
        Assert.IsType<MessageDetailViewModel>(host.CurrentViewModel);
        Assert.Contains("WebView \"Body of Newest\"", host.Screen());
        host.Back();
        host.Settle();
        TapItem(host, "\"Notice 2\"");
        Assert.Contains("WebView \"Header 2 Content of notice 2 More\"", host.Screen());
        host.Back();
        host.Settle();

        // Reading Newest and Notice 2 leaves only Notice 1 unread, so the count falls from 3 to 1.
        Assert.Contains("Label \"1\" (UnreadMessageCount)", host.Screen());
        Assert.False(IsMarkedUnread(host, "Newest"));
        Assert.False(IsMarkedUnread(host, "Notice 2"));

        // A second host on the same folder stands for a restart. The read states hold, although
        // the server still serves Newest as unread.
        var restarted = await StartSignedInAsync(server, folder);
        Open<MessagesInboxViewModel>(restarted);

        Assert.Contains("Label \"1\" (UnreadMessageCount)", restarted.Screen());
        Assert.True(IsMarkedUnread(restarted, "Notice 1"));
        Assert.False(IsMarkedUnread(restarted, "Newest"));
    }

    [Fact]
    public async Task AMessageIsSharedThroughThePhoneAndItsLinkOpensInTheBrowser()
    {
        await using var server = await StartServerAsync();
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Open<MessagesInboxViewModel>(host);
        TapItem(host, "\"Notice 2\"");
        // The assertions below look in the text Printed returns for the phone's open and share
        // actions.
        var printed = PlatformCheckTests.Printed(() =>
        {
            Tap(host, "Label \"More\"");
            Tap(host, "(ShareButton)");
        });

        Assert.Contains("(the phone opens https://example.org/2)", printed);
        // The shared text is the notice title, a line break, then the body as the detail screen
        // shows it.
        Assert.Contains("(the phone shares: Notice 2" + Environment.NewLine + "Header 2 Content of notice 2 More)", printed);
    }

    [Fact]
    public async Task TheInboxWalkthroughLeadsToTheMessageWalkthroughAndIsShownOnce()
    {
        await using var server = await StartServerAsync();
        var host = await StartSignedInAsync(server, TestApp.NewFolder(), walkthroughsSeen: false);

        Open<MessagesInboxViewModel>(host);
        Assert.IsType<MessagesInboxOnBoardingViewModel>(host.CurrentViewModel);
        // The loop stops as soon as the inbox walkthrough hands over, and the cap of five taps
        // bounds it.
        for (var step = 0; step < 5 && host.CurrentViewModel is MessagesInboxOnBoardingViewModel; step++)
        {
            Tap(host, "OnBoardingControl (tap)");
        }

        Assert.IsType<MessageDetailOnboardingViewModel>(host.CurrentViewModel);
        Assert.Contains("OnBoardingControl (tap)", host.Screen());
        // One tap ends the message walkthrough and returns to the inbox.
        Tap(host, "OnBoardingControl (tap)");
        Assert.IsType<MessagesInboxViewModel>(host.CurrentViewModel);
        Assert.DoesNotContain("OnBoardingControl", host.Screen());

        // Opening the inbox again lands directly on it, so the walkthrough is shown once.
        Open<MessagesInboxViewModel>(host);
        Assert.IsType<MessagesInboxViewModel>(host.CurrentViewModel);
    }

    [Fact]
    public async Task TheInboxLoadsTheNextPageWhileThePagesComeBackFull()
    {
        // Twelve read messages for days 10 to 21. Each id starts with its two-digit day, so the
        // ids stay distinct.
        var messages = "[" + string.Join(",", Enumerable.Range(10, 12).Select(day => PatientData.MLifeMessage($"{day:00}000000-0000-0000-0000-000000000000", day, "Read", $"Message {day}"))) + "]";
        await using var server = await StartServerAsync(messages);
        var host = await StartSignedInAsync(server, TestApp.NewFolder());

        Open<MessagesInboxViewModel>(host);
        // Only ten of the twelve appear on the first page.
        Assert.Equal(10, Lines(host).Count(line => line.Contains("\"Message ")));

        Tap(host, "(LoadMore)");

        // After LoadMore all twelve messages and both notices are listed, 12 + 2 = 14, and no
        // further LoadMore is offered.
        Assert.Equal(14, Lines(host).Count(line => line.Contains("\"Message ") || line.Contains("\"Notice ")));
        Assert.Equal(-1, Find(host, "(LoadMore)"));
    }

    [Fact]
    public async Task EducationShowsTheCategoriesOfThePatientsDeviceAndACategoryListsItsArticles()
    {
        await using var server = await StartServerAsync();
        var host = await StartSignedInAsync(server, TestApp.NewFolder());

        Open<EducationCategoryViewModel>(host);
        // Hearts is not listed. Its articles differ from the others only in carrying ICDs where
        // they carry LINQ II.
        Assert.Equal(new[] { "Monitor", "Symptoms" }, Titles(host, "Monitor", "Symptoms", "Hearts"));
        var categories = (EducationCategoryView)ViewModelLocator.Resolve<INavigationService>().GetCurrentPage();
        // Both calls run on the host's loop. The call without an argument must give the same area
        // as the one with 12.
        Assert.Equal(host.Loop.Run(() => categories.GetEducationCategoryDrawableArea()), host.Loop.Run(() => categories.GetEducationCategoryDrawableArea(12)));

        TapItem(host, "\"Monitor\"");
        Assert.IsType<EducationArticleListViewModel>(host.CurrentViewModel);
        // Monitor lists only its webpage article. Calling and Defibrillation belong to other
        // categories.
        Assert.Equal(new[] { "Transmitting" }, Titles(host, "Transmitting", "Calling", "Defibrillation"));
    }

    [Fact]
    public async Task AnArticleShowsItsPageAndContentThatCannotBeHadShowsThePopup()
    {
        await using var server = await StartServerAsync();
        var host = await StartSignedInAsync(server, TestApp.NewFolder());
        Open<EducationCategoryViewModel>(host);
        TapItem(host, "\"Monitor\"");

        TapItem(host, "\"Transmitting\"");
        Assert.IsType<EducationDetailViewModel>(host.CurrentViewModel);
        // Transmitting carries an Html page, so its text shows in the web view and no code label
        // appears.
        Assert.Contains("WebView \"Hold the phone near the monitor.\"", host.Screen());
        Assert.Equal(-1, Find(host, "Code"));

        host.Back();
        host.Settle();
        host.Back();
        host.Settle();
        TapItem(host, "\"Symptoms\"");
        TapItem(host, "\"Calling\"");
        // Calling has no Html field. Opening it shows the Code617 label exactly once.
        Assert.Contains("Label \"Code617\"", host.Screen());
        Assert.Single(Lines(host), line => line.Contains("Code617"));

        // Confirming the popup removes the code from the screen.
        Tap(host, "Popup_OK_Button_Title");
        Assert.Equal(-1, Find(host, "Code617"));
    }

    [Fact]
    public async Task TheEducationWalkthroughIsShownOnce()
    {
        await using var server = await StartServerAsync();
        var host = await StartSignedInAsync(server, TestApp.NewFolder(), walkthroughsSeen: false);

        Open<EducationCategoryViewModel>(host);
        Assert.IsType<EducationOnBoardingViewModel>(host.CurrentViewModel);
        // The categories are already rendered beneath the walkthrough.
        Assert.Equal(new[] { "Monitor", "Symptoms" }, Titles(host, "Monitor", "Symptoms"));
        // One tap ends this walkthrough, unlike the inbox one.
        Tap(host, "OnBoardingControl (tap)");
        Assert.IsType<EducationCategoryViewModel>(host.CurrentViewModel);

        host.Back();
        host.Settle();
        Open<EducationCategoryViewModel>(host);
        Assert.IsType<EducationCategoryViewModel>(host.CurrentViewModel);
        Assert.DoesNotContain("OnBoardingControl", host.Screen());
    }

    /// <summary>
    /// Each case gives content that leaves nothing to show, together with the code the popup must
    /// carry. No English articles gives 614. The other two cases differ only in their first tag,
    /// EMEA against Americas, and give 615 and 616.
    /// </summary>
    [Theory]
    [InlineData("{ \"en\": [] }", 614)]
    [InlineData("{ \"en\": [ { \"Title\": \"Hearts\", \"ThumbnailUrl\": \"http://cdn/h.png\", \"ContentOutput\": [\"software\"], \"ContentCategory\": [\"h\"], \"Tags\": [\"EMEA\", \"LINQ II\", \"BYOD\"], \"ContentPath\": \"http://cdn/h\", \"Description\": \"h\" } ] }", 615)]
    [InlineData("{ \"en\": [ { \"Title\": \"Hearts\", \"ThumbnailUrl\": \"http://cdn/h.png\", \"ContentOutput\": [\"software\"], \"ContentCategory\": [\"h\"], \"Tags\": [\"Americas\", \"LINQ II\", \"BYOD\"], \"ContentPath\": \"http://cdn/h\", \"Description\": \"h\" } ] }", 616)]
    public async Task EducationWithoutContentToShowGivesThePopupWithItsReason(string education, int errorCode)
    {
        await using var server = await StartServerAsync(education: education);
        var host = await StartSignedInAsync(server, TestApp.NewFolder());

        Open<EducationCategoryViewModel>(host);

        Assert.Contains($"Label \"Code{errorCode}\"", host.Screen());
    }
}
