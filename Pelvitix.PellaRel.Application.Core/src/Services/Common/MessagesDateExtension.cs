using Pelvitix.PellaRel.Application.Core.Localization;

namespace Pelvitix.PellaRel.Application.Core.Services.Common;

/// <summary>
/// The date a message shows in the inbox.
/// </summary>
public static class MessagesDateExtension
{
    /// <summary>
    /// Formats the date with the short date pattern of the app's culture.
    /// </summary>
    public static string ToMessagesDate(this DateTime date) => date.ToString("d", DateTimeExtension.ApplyCultureInfo());
}
