/*
 * Models a patient message with translatable title, preview and sender, an HTML body, a status, an
 * urgency and an active date window, and decides whether it may appear in a list or a detail view.
 * IsValid checks the core fields, and the list check also needs a preview. The detail check adds
 * IsValidHtml, which first calls IsValidBody to require an html wrapper and then walks the body
 * tag by tag, using ContainsHtmlTag and an allow-list. All regex calls use the per-instance
 * timeout, and timeout or range errors are logged through Serilog. Equality compares the core
 * fields, while the hash uses only Id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text.RegularExpressions;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interfaces;
using Serilog;

namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "HTML Regex Validation fails custom CheckForMaintainabilityIndex pipeline stage")]

    public class PatientMessage
    {
        /// <summary>
        /// Timeout value to prevent RegEx execution from hanging
        /// </summary>
        public TimeSpan _regexTimeout = TimeSpan.FromSeconds(30);

        /// <summary>
        /// Every argument is stored as given. IsValid and Equals read the Value of From and Title,
        /// so both must be non-null before they are called.
        /// </summary>
        public PatientMessage(
            string id,
            TranslatableString title,
            TranslatableString preview,
            string body,
            MessageStatus status,
            MessageUrgency urgency,
            DateTime createdOn,
            DateTime dateEnabled,
            DateTime dateDisabled,
            IPatientMessageService source,
            TranslatableString from)
        {
            Id = id;
            Title = title;
            Preview = preview;
            Body = body;
            Status = status;
            Urgency = urgency;
            CreatedOn = createdOn;
            DateEnabled = dateEnabled;
            DateDisabled = dateDisabled;
            Source = source;
            From = from;
        }

        public string Id { get; }

        public TranslatableString Title { get; set; }

        public TranslatableString Preview { get; set; }

        public TranslatableString From { get; }

        public string Body { get; set; }

        public MessageStatus Status { get; set; }

        /// <summary>
        /// This is display text for the urgency that callers set. It starts empty and is never
        /// derived from Urgency here.
        /// </summary>
        public string UrgencyToString { get; set; } = string.Empty;
        public MessageUrgency Urgency { get; }

        public DateTime CreatedOn { get; }

        public DateTime DateEnabled { get; }

        public DateTime DateDisabled { get; }

        /// <summary>
        /// These are free-form extras, empty by default and ignored by Equals.
        /// </summary>
        public Dictionary<string, string> AdditionalProperties { get; set; } = new Dictionary<string, string>();

        public IPatientMessageService Source { get; }

        /// <summary>
        /// Gets a value indicating whether Is this message Unread.
        /// </summary>
        public bool IsUnRead
        {
            // Only the Unread status counts as unread, and IsRead is its negation, so every other
            // status value reads as read.
            get { return Status == MessageStatus.Unread; }
        }

        public bool IsRead
        {
            get { return !IsUnRead; }
        }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for UnReadFlag.
        /// </summary>
        public string UnReadFlagAutomationId { get; set; }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for UrgencyString .
        /// </summary>
        public string UrgencyStringAutomationId { get; set; }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for Title.
        /// </summary>
        public string TitleStringAutomationId { get; set; }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for Preview.
        /// </summary>
        public string PreviewStringAutomationId { get; set; }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for CreatedOn.
        /// </summary>
        public string CreatedOnAutomationId { get; set; }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for MessageArrow.
        /// </summary>
        public string MessageArrowAutomationId { get; set; }

        /// <summary>
        /// Gets or Sets the AutomationIdentifier for ReadFlag.
        /// </summary>
        public string ReadFlagAutomationId { get; set; }

        /// <summary>
        /// The action fields default to empty strings, and ActionType keeps its enum default.
        /// </summary>
        public string ActionContent { get; set; } = string.Empty;

        public string ActionParameter { get; set; } = string.Empty;

        public MessageActionType ActionType { get; set; }

        /// <summary>
        /// A new logger is built on each access, tagging entries with this class name as
        /// SourceContext.
        /// </summary>
        private static Serilog.ILogger Logger => Log.ForContext("SourceContext", nameof(PatientMessage));

        /// <summary>
        /// The checks run in order and stop at the first failure, so a later rule is only reached
        /// when every earlier one holds.
        /// </summary>
        public bool IsValid()
        {
            // A blank Id, sender or title makes the message unusable.
            if (string.IsNullOrWhiteSpace(Id))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(From.Value))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(Title.Value))
            {
                return false;
            }

            // Status and urgency must be named members of their enums, which rejects integers cast
            // to an undefined value.
            if (!Enum.IsDefined(typeof(MessageStatus), Status))
            {
                return false;
            }

            if (!Enum.IsDefined(typeof(MessageUrgency), Urgency))
            {
                return false;
            }

            // The active window must be non-empty: if enabling is at or after disabling, for
            // example both at the same instant, the check fails.
            if (DateEnabled >= DateDisabled)
            {
                return false;
            }

            // A CreatedOn that was never set (the DateTime default) fails. Otherwise the message
            // still needs a source service.
            return CreatedOn == default(DateTime) ? false : Source != null;
        }

        /// <summary>
        /// A list entry also needs a non-blank preview. The preview is checked before the core
        /// rules.
        /// </summary>
        public bool IsValidForMessageList()
        {
            return !string.IsNullOrWhiteSpace(Preview.Value) && IsValid();
        }

        /// <summary>
        /// The detail view needs a well-formed HTML body on top of the core rules, and the HTML
        /// walk runs first.
        /// </summary>
        public bool IsValidForMessageDetail()
        {
            return IsValidHtml() && IsValid();
        }

        /// <summary>
        /// The body must pass IsValidBody first. The lower-cased, comment-stripped text is then
        /// consumed from the front: closing tags are stepped past, and each opening tag must be on
        /// the allow-list and must match ContainsHtmlTag in the remaining text.
        /// </summary>
        public bool IsValidHtml()
        {
            if (!IsValidBody())
            {
                return false;
            }

            // Lower-casing lets tag names be compared with the lower-case name lists below.
            var text = Body.Trim().ToLower();
            try
            {
                // This strips HTML comments so that tags inside them are not checked. The pattern
                // is greedy and removes everything from the first opening comment marker to the
                // last closing one. On a timeout or range error, the text stays unstripped.
                text = Regex.Replace(text, "<!--(\\n|.)*-->", string.Empty, RegexOptions.None, _regexTimeout).Trim();
            }
            catch (RegexMatchTimeoutException ex)
            {
                Logger.Error(ex, "Error received in string replace: {Message}", ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Error(ex, "Error received in string replace: {Message}", ex.Message);
            }

            // These are the tags allowed in a message body. Any other opening tag makes the body
            // invalid.
            string elements = "a|abbr|acronym|address|area|b|base|bdi|bdo|big|blockquote|body|br|button|caption|cite|code|col|colgroup|dd|del|dfn|div|dl|DOCTYPE|dt|em|fieldset|form|h1|h2|h3|h4|h5|h6|head|html|hr|i|img|input|ins|kbd|label|legend|li|link|map|meta|noscript|object|ol|optgroup|option|p|param|pre|q|samp|script|select|small|span|strong|style|sub|sup|table|tbody|td|textarea|tfoot|th|thead|title|tr|tt|ul|var";
            // These tags are checked for presence only, with no closing tag required. They must
            // still appear in the allowed list above to pass.
            string selfClosingElements = "area|base|br|col|embed|hr|img|input|link|meta|param|source|track|wbr";

            string[] elementsList = elements.Split('|');
            // Each pass trims the text and finds the first '<', the first '</' and the first '>'.
            // Every branch either shortens the text or leaves the method, so the loop always ends.
            while (text.Length > 0)
            {
                text = text.Trim();
                int openTagIndex = text.IndexOf("<");
                int closingTagIndex = text.IndexOf("</");
                int tagEndIndex = text.IndexOf(">");

                // When the first '<' starts a closing tag, only that '<' is dropped. The '>'
                // branch on the next pass then skips the rest, so "</p><br>" becomes "/p><br>" and
                // then "<br>".
                if ((openTagIndex != -1) && (openTagIndex == closingTagIndex))
                {
                    text = text.Substring(closingTagIndex + 1);
                    continue;
                }

                // Stop when no more tags are found or the tag is not closed
                if ((openTagIndex == -1) || (tagEndIndex == -1))
                {
                    break;
                }

                // Skip text up to a '>' that comes before the next '<'
                if (tagEndIndex < openTagIndex)
                {
                    // The text up to and including this '>' is not inside a tag, so it is
                    // discarded.
                    text = text.Substring(tagEndIndex + 1);
                    continue;
                }

                // Takes the text between '<' and '>', splits it on whitespace and keeps the first
                // word, so attributes are ignored. For example, "<img src=x />" gives "img".
                var tagContent = text.Substring(openTagIndex + 1, tagEndIndex - openTagIndex - 1).Trim().Split();
                // The trailing slash is removed, so "<br/>" gives "br".
                var tag = tagContent[0].TrimEnd('/');
                var isSelfClosingTag = selfClosingElements.Split('|').Contains(tag);

                // The check fails when the tag forms no matching open and close pair in the
                // remaining text, or, for self-closing tags, no opening form, or when the tag is
                // not an allowed element.
                if (!ContainsHtmlTag(tag, text, isSelfClosingTag) || !elementsList.Contains(tag))
                {
                    return false;
                }

                // Scanning continues after this tag's '>', and later passes handle its contents
                // and closing tag.
                text = text.Substring(tagEndIndex + 1);
            }

            // This is reached when the text is used up or no complete tag remains.
            return true;
        }

        [SuppressMessage("Maintainability", "CA1508", Justification = "Difficult to determine how to possibly avoid null possibility.")]
        public override bool Equals(object obj)
        {
            // Null and objects of any other type compare unequal.
            PatientMessage pm = obj as PatientMessage;

            if (pm == null)
            {
                return false;
            }

            // Translatable strings are compared by Value alone, and Source by reference.
            // NeedTranslation, AdditionalProperties, the action fields, UrgencyToString and the
            // automation IDs are ignored. The aggregate service's Distinct relies on this.
            return Id == pm.Id &&
                Title.Value == pm.Title.Value &&
                Preview.Value == pm.Preview.Value &&
                Body == pm.Body &&
                Status == pm.Status &&
                Urgency == pm.Urgency &&
                CreatedOn == pm.CreatedOn &&
                DateEnabled == pm.DateEnabled &&
                DateDisabled == pm.DateDisabled &&
                Source == pm.Source &&
                From.Value == pm.From.Value;
        }

        /// <summary>
        /// Only Id is hashed, which agrees with Equals because equal messages share an Id. A null
        /// Id throws here.
        /// </summary>
        public override int GetHashCode() => Id.GetHashCode();

        /// <summary>
        /// Requires a non-blank body that, once lower-cased, trimmed and stripped of comments,
        /// starts with an html tag followed later by a closing html tag. A regex timeout or range
        /// error counts as invalid.
        /// </summary>
        public bool IsValidBody()
        {
            if (string.IsNullOrWhiteSpace(Body))
            {
                return false;
            }

            // Remove html comments
            var body = Body.Trim().ToLower();

            try
            {
                // If this replacement times out, the check below runs on the unstripped body.
                body = Regex.Replace(body, "<!--(\\n|.)*-->", string.Empty, RegexOptions.None, _regexTimeout).Trim();
            }
            catch (RegexMatchTimeoutException ex)
            {
                Logger.Error(ex, "Error received in string replace: {Message}", ex.Message);
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Error(ex, "Error received in string replace: {Message}", ex.Message);
            }

            try
            {
                // The pattern is anchored only at the start, so text after the closing html tag is
                // not checked.
                string htmlMatch = @"^<html.*>.*</html>";

                // Now check that the remaining text is valid i.e. between <html></html>
                return Regex.IsMatch(body, htmlMatch, RegexOptions.IgnoreCase, _regexTimeout);
            }
            catch (RegexMatchTimeoutException ex)
            {
                Logger.Error(ex, "Error received in string match: {Message}", ex.Message);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Error(ex, "Error received in string match: {Message}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Check to see whether a html tag exists in the text
        ///
        /// Assumptions
        /// The tag is not closed prior to the end of an opening equivalent tag
        /// There will not be a new tag opened before the tag has been closed
        /// There will not be a close tag without an equivalent open tag
        /// All tags will be in the format:
        ///     <tag></tag> or <tag .. /> or <tag>.. </tag>
        /// </summary>
        /// <param name="tag">The tag to look for</param>
        /// <param name="text">The text to search in</param>
        /// <param name="isSelfClosingTag">Denotes if the tag to check for is a self closing tag</param>
        /// <returns>True if the tag exists in the text, else false</returns>
        public bool ContainsHtmlTag(string tag, string text, bool isSelfClosingTag)
        {
            try
            {
                // Escaping keeps any regex characters in the tag name literal, and null becomes an
                // empty name.
                var escapedTag = Regex.Escape(tag ?? string.Empty);
                // For self-closing tags, "<tag" followed by anything and a '>' is enough, as in
                // "<br>" or "<img src=x />". Other tags need "<tag", any text, '>', any text and
                // then "</tag>", as in "<p>hi</p>".
                string htmlMatch = isSelfClosingTag ? @"<" + escapedTag + "" + ".*\\/?>" : "<" + escapedTag + ".*>.*<\\/" + escapedTag + ">";
                // The match is case-insensitive and unanchored, so it may be found anywhere in the
                // text, not only at the current tag.
                return Regex.IsMatch(text, htmlMatch, RegexOptions.IgnoreCase, _regexTimeout);
            }
            catch (RegexMatchTimeoutException ex)
            {
                Logger.Error(ex, "Error received in string match: {Message}", ex.Message);
                return false;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                Logger.Error(ex, "Error received in string match: {Message}", ex.Message);
                return false;
            }
        }
    }
}
