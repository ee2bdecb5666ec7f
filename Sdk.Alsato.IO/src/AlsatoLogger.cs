/*
 * Wraps Serilog's static Log with a fixed SourceContext, so every message from the SDK carries the
 * same tag, and checks the Enable flag on each call. The exception overloads fold the message, the
 * exception text and the stack trace into one string and pass it to the plain overload of the same
 * level.
 */
using System;
using Serilog;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    /// <summary>
    /// Logs to the app's log under a fixed tag. Every call does nothing until Enable is set to
    /// true, and it starts false.
    /// </summary>
    internal static class AlsatoLogger
    {
        const string Tag = "LorbeVexAndroid";
        /// <summary>
        /// Built on each access, so it uses whatever Log.Logger is configured when the call is
        /// made.
        /// </summary>
        static ILogger Logger => Log.ForContext("SourceContext", Tag);

        static AlsatoLogger()
        {
            Enable = false;
        }

        internal static bool Enable { get; set; }

        internal static void Info(string message)
        {
            if (Enable)
            {
                // The message is passed as a property value, not as the template, so braces inside
                // it are not read as placeholders.
                Logger.Information("{Message}", message);
            }
        }

        internal static void Warn(string message)
        {
            if (Enable)
            {
                Logger.Warning("{Message}", message);
            }
        }

        internal static void Warn(string message, Exception ex)
        {
            if (Enable)
            {
                // ex must not be null, since its Message and StackTrace are read directly; the
                // nested Warn checks Enable a second time.
                Warn($"{message}\nError Message: {ex.Message}\nStack: {ex.StackTrace}.");
            }
        }

        internal static void Error(string message)
        {
            if (Enable)
            {
                Logger.Error("{Message}", message);
            }
        }

        internal static void Error(string message, Exception ex)
        {
            if (Enable)
            {
                Error($"{message}\nError Message: {ex.Message}\nStack: {ex.StackTrace}.");
            }
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
