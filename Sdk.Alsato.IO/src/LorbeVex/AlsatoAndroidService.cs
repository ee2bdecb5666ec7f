/*
 * Implements the cross-platform IAlsatoService by forwarding each call to the static
 * Sdk.Alsato.IO.Alsato facade. Most members pass their arguments through unchanged. The Setup
 * overload that takes an options dictionary is the only member that reshapes its input: it turns
 * loosely typed entries into an AlsatoOptions object through that type's builder.
 */
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Microsoft.Maui.Controls;
using Sdk.Alsato.IO;
using Sdk.Alsato.IO.Sdk.Xamarin;

namespace LorbeVex
{
    [System.Runtime.Versioning.SupportedOSPlatform("android")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Interoperability", "CA1416:Validate platform compatibility", Justification = "<Pending>")]
    public class AlsatoAndroidService : EltaRia.IAlsatoService
    {
        public void DismissVisibleGuides()
        {
            Sdk.Alsato.IO.Alsato.DismissVisibleGuides();
        }

        public void EndSession()
        {
            Sdk.Alsato.IO.Alsato.EndSession();
        }

        public string GetAccountId()
        {
            return Sdk.Alsato.IO.Alsato.AccountId;
        }

        public string GetDeviceId()
        {
            return Sdk.Alsato.IO.Alsato.DeviceId;
        }

        public string GetVisitorId()
        {
            return Sdk.Alsato.IO.Alsato.VisitorId;
        }

        public void PauseGuides(bool dismissGuides)
        {
            Sdk.Alsato.IO.Alsato.PauseGuides(dismissGuides);
        }

        public void ResumeGuides()
        {
            Sdk.Alsato.IO.Alsato.ResumeGuides();
        }

        public void SetAccountData(Dictionary<string, object> accountData)
        {
            Sdk.Alsato.IO.Alsato.SetAccountData(accountData);
        }

        /// <summary>
        /// A call with just an app key binds here, not to the overload below, because C# prefers a
        /// candidate that needs no omitted optional arguments.
        /// </summary>
        public void Setup(string appKey)
        {
            // Passes null options, unlike the other overload, which always passes a built options
            // object.
            Sdk.Alsato.IO.Alsato.Setup(appKey, null, null);
        }

        public void Setup(string appKey, Dictionary<string, object> options = null)
        {
            // The builder is created even when options is null, so Setup still receives a built
            // options object with the builder's defaults.
            var builder = new Sdk.Alsato.IO.Alsato.AlsatoOptions.Builder();

            // Only the two keys below are read. Absent keys leave the builder's defaults in place,
            // and any other keys are ignored.
            if (options != null)
            {
                if (options.ContainsKey("disableAnalytics"))
                {
                    options.TryGetValue("disableAnalytics", out var value);
                    var tryParseResult = false;
                    if (value != null)
                    {
                        // ToString plus a case-insensitive parse accepts both a boxed true and the
                        // string "true". A value such as "yes", or a null value, leaves the result
                        // false.
                        bool.TryParse(value.ToString(), out tryParseResult);
                    }
                    builder.DisableAnalytics(tryParseResult);
                }

                if (options.ContainsKey("environmentName"))
                {
                    options.TryGetValue("environmentName", out var value);
                    string tryParseResult = null;
                    if (value != null)
                    {
                        // Any value type is accepted through its ToString text. A present key with
                        // a null value passes null to the builder.
                        tryParseResult = value.ToString();
                    }
                    builder.SetEnvironmentDebugOnly(tryParseResult);
                }
            }

            Sdk.Alsato.IO.Alsato.Setup(appKey, builder.Build(), null);
        }

        public void SetVisitorData(Dictionary<string, object> visitorData)
        {
            Sdk.Alsato.IO.Alsato.SetVisitorData(visitorData);
        }

        public void StartSession(string visitorId, string accountId, Dictionary<string, object> visitorData, Dictionary<string, object> accountData)
        {
            Sdk.Alsato.IO.Alsato.StartSession(visitorId, accountId, visitorData, accountData);
        }

        public void Track(string eventName, Dictionary<string, object> trackData)
        {
            Sdk.Alsato.IO.Alsato.Track(eventName, trackData);
        }

        public void SetDebugMode(bool isDebugEnabled)
        {
            Sdk.Alsato.IO.Alsato.SetDebugMode(isDebugEnabled);
        }
        public void ScreenContentChanged()
        {
            Sdk.Alsato.IO.Alsato.ScreenContentChanged();
        }
    }
}
