/*
 * Describes one button of a connection-status configuration: a title plus an optional handler and
 * an optional result delegate. Equality compares the title and the delegates' method names rather
 * than the delegate instances themselves.
 */
using System;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.Services.ConnectionStatusService
{
    public class CustomCommand<T>
    {
        public PlatformStatus.CallbackHandler<T> Handler { get; set; } = null;

        public Action<T> Result { get; set; } = null;

        public string CommandTitle { get; set; } = null;

        public override bool Equals(object obj)
        {
            if (!(obj is CustomCommand<T>))
            {
                return false;
            }

            var secondCustomCommand = (CustomCommand<T>)obj;

            // A null CommandTitle on this instance makes Equals throw NullReferenceException. A
            // null title on the other command only yields false.
            return IsHandlerMatched(secondCustomCommand) && IsActionMatched(secondCustomCommand) &&
                   CommandTitle.Equals(secondCustomCommand.CommandTitle);
        }

        private bool IsHandlerMatched(CustomCommand<T> secondCustomCommand)
        {
            var matched = false;
            // Both null counts as a match, and both set compares only Method.Name. One null
            // against one set stays false. Handlers bound to different targets but with a
            // same-named method count as equal.
            if (Handler == null && secondCustomCommand.Handler == null)
            {
                matched = true;
            }
            else if (Handler != null && secondCustomCommand.Handler != null)
            {
                matched = Handler.Method.Name.Equals(secondCustomCommand.Handler.Method.Name);
            }

            return matched;
        }

        private bool IsActionMatched(CustomCommand<T> secondCustomCommand)
        {
            bool matched = false;
            if ((Result == null && secondCustomCommand.Result == null))
            {
                matched = true;
            }
            else if ((Result != null && secondCustomCommand.Result != null))
            {
                matched = Result.Method.Name.Equals(secondCustomCommand.Result.Method.Name);
            }


            return matched;
        }

        public override int GetHashCode()
        {
            // Combines the title hash with each delegate's hash using the multiplier 397, taking 0
            // for a null delegate. A null CommandTitle throws here as well.
            return (((CommandTitle.GetHashCode() * 397) ^
                   ((Handler != null) ? Handler.GetHashCode() : 0)) * 397) ^ ((Result != null) ? Result.GetHashCode() : 0);
        }
    }
}
