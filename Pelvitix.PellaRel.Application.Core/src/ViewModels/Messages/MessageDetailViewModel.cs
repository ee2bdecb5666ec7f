using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Domain.NotificationProvider.Messenger.Model;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Messages;

/// <summary>
/// One message: opening it marks it read. Its body is shown in the web view, the links of the body
/// are listed under it, and the message can be shared through the phone's share.
/// </summary>
public class MessageDetailViewModel : ViewModelBase
{
    private static readonly Regex s_Anchor = new Regex("<a[^>]*href=\"([^\"]*)\"[^>]*>(.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline, TimeSpan.FromSeconds(1));
    private static readonly Regex s_Tag = new Regex("<[^>]+>", RegexOptions.None, TimeSpan.FromSeconds(1));
    private readonly IPatientMessageAggregateService _patientMessageAggregateService;
    private PatientMessage _message;
    private HtmlWebViewSource _messageSource;
    private List<Link> _links = new List<Link>();

    private static ILogger Logger => Log.Logger.ForContext("SourceContext", nameof(MessageDetailViewModel));

    public MessageDetailViewModel(IPatientMessageAggregateService patientMessageAggregateService)
    {
        _patientMessageAggregateService = patientMessageAggregateService;
    }

    public PatientMessage Message
    {
        get => _message;
        private set => SetProperty(ref _message, value);
    }

    public HtmlWebViewSource MessageSource
    {
        get => _messageSource;
        private set => SetProperty(ref _messageSource, value);
    }

    public List<Link> Links
    {
        get => _links;
        private set => SetProperty(ref _links, value);
    }

    public ICommand LinkCommand => new Command<Link>(async link => await v_CrossPlatformService.OpenDefaultBrowser(new Uri(link.Url)));

    /// <summary>
    /// Shares the message's title and the text of its body.
    /// </summary>
    public ICommand ShareCommand => new Command(async () =>
    {
        if (Message != null)
        {
            var text = WebUtility.HtmlDecode(s_Tag.Replace(Message.Body ?? string.Empty, " "));
            await v_CrossPlatformService.ShareContent(Message.Title.Value + Environment.NewLine + string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)));
        }
    });

    /// <summary>
    /// The navigation data is the message's source and id; the message is read, which marks it read.
    /// </summary>
    public override async Task InitializeAsync(object navigationData)
    {
        await base.InitializeAsync(navigationData);
        if (navigationData is Tuple<IPatientMessageService, string> messageKey)
        {
            var cartridge = v_PellaRelUser.CheckAndNotifyIfUserHasAnySavedCartridge();
            var message = await _patientMessageAggregateService.GetMessageDetail(messageKey.Item1, messageKey.Item2, cartridge?.CareLinkIdentity, v_PellaRelUser.UserAccountState);
            if (message == null)
            {
                Logger.Warning("Message {Id} was not found", messageKey.Item2);
                return;
            }

            UpdateView(message);
        }
    }

    /// <summary>
    /// Shows the message: its texts translated, its body in the web view and its links.
    /// </summary>
    protected void UpdateView(PatientMessage message)
    {
        if (message.Title.NeedTranslation)
        {
            message.Title = new TranslatableString(message.Title.Value.Localize());
        }

        message.UrgencyToString = _patientMessageAggregateService.GetLocalizedKeyForUrgency(message.Urgency).Localize().ToUpper();
        Message = message;
        MessageSource = new HtmlWebViewSource { Html = message.Body };
        Links = s_Anchor.Matches(message.Body ?? string.Empty)
            .Select(match => new Link { Url = WebUtility.HtmlDecode(match.Groups[1].Value), DisplayText = WebUtility.HtmlDecode(s_Tag.Replace(match.Groups[2].Value, string.Empty)).Trim(), TypeOfLink = LinkType.External })
            .ToList();
    }
}
