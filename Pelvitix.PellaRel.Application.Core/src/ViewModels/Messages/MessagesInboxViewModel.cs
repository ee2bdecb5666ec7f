/*
 * Shows patient messages a page at a time through a Paginator whose loader sets the shared
 * pagination filter and asks the application service for messages. Its completion handler runs on
 * the main thread: it clears the busy state, decides whether more can be loaded, and hands the
 * result to ShowMessages, which translates, sorts and replaces the bound collection. Changing the
 * sort reorders the messages already loaded without a new request. The unread count comes from a
 * subscription made in the constructor; Dispose releases it along with the paginator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.OnboardingProvider.OnboardingProvider;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Enums;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Messages;

/// <summary>
/// The inbox: the messages of all sources, newest first or, sorted the other way, oldest first,
/// loaded a page at a time, with their unread marks and the count of unread messages. On the first
/// visit the inbox walkthrough is shown over it.
/// </summary>
public class MessagesInboxViewModel : ViewModelBase
{
    private readonly IPatientMessageAggregateService _patientMessageAggregateService;
    private readonly Paginator<IList<PatientMessage>> _paginator;
    private readonly IDisposable _unreadMessageCountSubscription;
    /// <summary>
    /// The list last shown, kept so that re-sorting and returning from a message can reuse it
    /// without a page request.
    /// </summary>
    private IList<PatientMessage> _loadedMessages = new List<PatientMessage>();
    private bool _isSortedNewestFirst = true;
    private bool _showNoMessagesImage;
    private bool _canLoadMore;
    private int _unreadMessageCount;
    /// <summary>
    /// False until the first OnPageAppearing, so only the first appearance checks onboarding and
    /// later ones refresh the list.
    /// </summary>
    private bool _wasPageAppearedBefore;

    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(MessagesInboxViewModel));

    public MessagesInboxViewModel(IPatientMessageAggregateService patientMessageAggregateService)
    {
        _patientMessageAggregateService = patientMessageAggregateService;
        Messages = new ObservableUniqueCollection<PatientMessage>(new MessageIdComparer());
        _paginator = new Paginator<IList<PatientMessage>>(LoadPageAsync) { OnTaskCompleted = OnPageLoaded };
        // Each count from the aggregate service's observable is marshalled to the main thread
        // before it is assigned to the bound property.
        _unreadMessageCountSubscription = patientMessageAggregateService.UnreadMessageCount
            .Subscribe(count => v_CrossPlatformService.InvokeOnMainThread(() => UnreadMessageCount = count));
    }

    public ObservableUniqueCollection<PatientMessage> Messages { get; }

    public int UnreadMessageCount
    {
        get => _unreadMessageCount;
        set => SetProperty(ref _unreadMessageCount, value);
    }

    public bool IsSortedNewestFirst
    {
        get => _isSortedNewestFirst;
        private set => SetProperty(ref _isSortedNewestFirst, value);
    }

    public bool ShowNoMessagesImage
    {
        get => _showNoMessagesImage;
        private set => SetProperty(ref _showNoMessagesImage, value);
    }

    /// <summary>
    /// The last page came back full, so there may be more messages to load.
    /// </summary>
    public bool CanLoadMore
    {
        get => _canLoadMore;
        private set => SetProperty(ref _canLoadMore, value);
    }

    public ICommand MessageClickCommand => new Command<PatientMessage>(async message => await NavigateToMessageDetailPage(message));

    public ICommand DateSortCommand => new Command(() =>
    {
        IsSortedNewestFirst = !IsSortedNewestFirst;
        ShowMessages(_loadedMessages);
    });

    public ICommand LoadMoreCommand => new Command(() =>
    {
        // A tap while a page is loading is ignored instead of queuing another request.
        if (!_paginator.IsLoading)
        {
            _paginator.LoadNextPage();
        }
    });

    public override Task InitializeAsync(object navigationData)
    {
        IsBusy = true;
        _paginator.LoadInitialPage();
        return base.InitializeAsync(navigationData);
    }

    /// <summary>
    /// Back from a message, its read mark is shown; on the first visit the walkthrough starts.
    /// </summary>
    public override void OnPageAppearing(object sender, EventArgs e)
    {
        if (_wasPageAppearedBefore)
        {
            // Reads the messages again from the aggregate service, cut to the number already
            // loaded, so read marks changed in the detail screen show up without a new page
            // request.
            ShowMessages(_patientMessageAggregateService.GetMessages().Take(_loadedMessages.Count).ToList());
        }
        else if (ViewModelLocator.Resolve<IOnboardingStatusProvider>().GetOnboardingStatus(OnboardingWorkflow.Messages) == OnboardingStatus.NotStarted)
        {
            v_CrossPlatformService.InvokeOnMainThread(() => v_NavigationService.NavigateToAsync<MessagesInboxOnBoardingViewModel>());
        }

        _wasPageAppearedBefore = true;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            _unreadMessageCountSubscription.Dispose();
            _paginator.Dispose();
        }

        base.Dispose(disposing);
    }

    private Task<IList<PatientMessage>> LoadPageAsync(int pageNumber, int pageSize, CancellationToken token)
    {
        // The page is described through the shared message filters, so the filter must be set
        // before GetMessages is called.
        v_ApplicationService.MessageFilters.PaginationFilter = new PaginationFilter(pageNumber, pageSize);
        return v_ApplicationService.GetMessages(TriggerEventSource.NavigateToMessageTile, token);
    }

    private void OnPageLoaded(Task<IList<PatientMessage>> task)
    {
        v_CrossPlatformService.InvokeOnMainThread(() =>
        {
            _paginator.IsLoading = false;
            IsBusy = false;
            // A faulted or cancelled load is logged, and the paginator steps back through
            // FallbackToPreviousPage, while the list already shown stays as it was.
            if (task.Status != TaskStatus.RanToCompletion)
            {
                Logger.Error(task.Exception, "The messages could not be loaded");
                _paginator.FallbackToPreviousPage();
                return;
            }

            var pageSize = v_ApplicationService.MessageFilters.PaginationFilter.PageSize;
            // The result is compared against all pages loaded so far. With a page size of 20 and a
            // CurrentPageCount of 3, 60 or more messages set CanLoadMore to true, while 45 set it
            // to false.
            CanLoadMore = task.Result.Count >= _paginator.CurrentPageCount * pageSize;
            ShowMessages(task.Result);
        });
    }

    private void ShowMessages(IList<PatientMessage> messages)
    {
        _loadedMessages = messages;
        foreach (var message in messages)
        {
            TranslateMessage(message);
        }

        // The whole collection is replaced by the sorted list; messages with equal CreatedOn keep
        // their loaded order because LINQ ordering is stable.
        Messages.ReplaceRange(IsSortedNewestFirst ? messages.OrderByDescending(m => m.CreatedOn) : messages.OrderBy(m => m.CreatedOn));
        ShowNoMessagesImage = Messages.Count == 0;
    }

    private void TranslateMessage(PatientMessage message)
    {
        if (message.Title.NeedTranslation)
        {
            message.Title = new TranslatableString(message.Title.Value.Localize());
        }

        if (message.Preview.NeedTranslation)
        {
            message.Preview = new TranslatableString(message.Preview.Value.Localize());
        }

        // The urgency label is localized and then upper-cased using the current culture.
        message.UrgencyToString = _patientMessageAggregateService.GetLocalizedKeyForUrgency(message.Urgency).Localize().ToUpper();
    }

    private async Task NavigateToMessageDetailPage(PatientMessage message)
    {
        if (message != null)
        {
            // The detail screen receives the message's source service and id rather than the
            // message object.
            await v_NavigationService.NavigateToAsync<MessageDetailViewModel>(new Tuple<IPatientMessageService, string>(message.Source, message.Id));
        }
    }

    /// <summary>
    /// A message is the same message while its id is, whatever its read state.
    /// </summary>
    private sealed class MessageIdComparer : IEqualityComparer<PatientMessage>
    {
        /// <summary>
        /// Two messages match when both Id and Source match, and two nulls also match. Hashing on
        /// Id alone stays consistent, because equal messages always share an Id.
        /// </summary>
        public bool Equals(PatientMessage x, PatientMessage y) => x?.Id == y?.Id && x?.Source == y?.Source;

        public int GetHashCode(PatientMessage message) => message.Id.GetHashCode();
    }
}
