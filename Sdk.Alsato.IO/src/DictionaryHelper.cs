/*
 * Converts a string-keyed dictionary of managed values into Java objects for the native Android
 * SDK. Each entry takes one of three paths. DateTime values become Unix seconds as a long.
 * IList<object> values become a Java ArrayList. Anything else goes through the scalar converter,
 * which accepts only int, bool, double, float, long and string. Entries with null values are
 * skipped without a log. An entry that fails to convert is logged and left out, so the result can
 * hold fewer keys than the input.
 */
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    internal static class DictionaryHelper
    {
        internal static Dictionary<string, Java.Lang.Object> ConvertToNativeDictionary(Dictionary<string, object> input)
        {
            var result = new Dictionary<string, Java.Lang.Object>();
            // A null input gives an empty dictionary, not null.
            if (input != null)
            {
                foreach (var item in input)
                {
                    var itemValue = item.Value;
                    if (itemValue != null)
                    {
                        var itemKey = item.Key;
                        // The cast to DateTimeOffset treats Unspecified and Local kinds as local
                        // time before taking seconds. Any exception from that conversion is
                        // logged, and only this key is dropped.
                        if (itemValue is DateTime)
                        {
                            try
                            {
                                var timestamp = ((DateTimeOffset)(DateTime)itemValue).ToUnixTimeSeconds();
                                var timestampObject = ConvertToNativeObject(timestamp);
                                result.Add(itemKey, timestampObject);
                            }
                            catch (Exception ex)
                            {
                                AlsatoLogger.Error($"Failed to convert DayTime value: {itemValue} exception: {ex}");
                            }

                            // Skips the list and scalar checks, which a DateTime would never match
                            // anyway.
                            continue;
                        }

                        // Only lists typed as IList<object> take this path. Other values go to the
                        // scalar path, where anything not in the accepted set gives null and is
                        // logged.
                        if (itemValue is IList<object>)
                        {
                            var convertedArray = ConvertToNativeArray(itemValue as IList<object>);
                            if (convertedArray != null)
                            {
                                result.Add(itemKey, convertedArray);
                            }
                            else
                            {
                                AlsatoLogger.Error($"Couldn't convert IList param for key {itemKey}.");
                            }
                        }
                        else
                        {
                            var convertedValue = ConvertToNativeObject(itemValue);
                            if (convertedValue != null)
                            {
                                result.Add(itemKey, convertedValue);
                            }
                            else
                            {
                                AlsatoLogger.Error($"Couldn't convert object param for key {itemKey}.");
                            }
                        }
                    }
                }
            }

            // Logs once when nothing survived. For example, input with the single entry "a" → null
            // has Count 1 and result Count 0.
            if (input?.Count > 0 && result.Count == 0)
            {
                AlsatoLogger.Error("Dictionary conversion failed");
            }

            return result;
        }

        /// <summary>
        /// Builds a flat list: a nested list element is not a supported scalar, so it is logged and
        /// skipped.
        /// </summary>
        private static Java.Util.ArrayList ConvertToNativeArray<T>(IList<T> input)
        {
            var result = new Java.Util.ArrayList();
            foreach (var item in input)
            {
                // Null elements are skipped silently. They are not counted as failures.
                if (item != null)
                {
                    var itemResult = ConvertToNativeObject(item);
                    if (itemResult != null)
                    {
                        result.Add(itemResult);
                    }
                    else
                    {
                        AlsatoLogger.Error("object is null");
                    }
                }
            }

            // An empty result, from an empty input list or from all elements being null or
            // unsupported, gives null, so the caller logs and drops that key.
            if (result.Size() == 0)
            {
                AlsatoLogger.Error("array conversion failed");
                return null;
            }

            return result;
        }

        /// <summary>
        /// Each return relies on Java.Lang.Object's implicit conversions from these primitive and
        /// string types. The checks go by exact boxed type, so short, decimal or char give null.
        /// </summary>
        private static Java.Lang.Object ConvertToNativeObject(object value)
        {
            if (value == null) return null;
            if (value is int) return (int)value;
            if (value is bool) return (bool)value;
            if (value is double) return (double)value;
            if (value is float) return (float)value;
            if (value is long) return (long)value;
            if (value is string) return (string)value;
            return null;
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
