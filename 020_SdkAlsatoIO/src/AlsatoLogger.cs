using System;
using Android.Util;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    /// <summary>
    /// Logs to Android logcat under a fixed tag. Every call does nothing until Enable is set to
    /// true, and it starts false.
    /// </summary>
    internal static class AlsatoLogger
    {
        const string Tag = "LorbeVexAndroid";

        static AlsatoLogger()
        {
            Enable = false;
        }

        internal static bool Enable { get; set; }

        internal static void Info(string message)
        {
            if (Enable)
            {
                Log.Info(Tag, message);
            }
        }

        internal static void Warn(string message)
        {
            if (Enable)
            {
                Log.Warn(Tag, message);
            }
        }

        /// <summary>
        /// Folds the exception message and stack into a single entry through the one-argument
        /// overload.
        /// </summary>
        internal static void Warn(string message, Exception ex)
        {
            if (Enable)
            {
                Warn($"{message}\nError Message: {ex.Message}\nStack: {ex.StackTrace}.");
            }
        }

        internal static void Error(string message)
        {
            if (Enable)
            {
                Log.Error(Tag, message);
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
