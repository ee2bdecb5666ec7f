/*
 * Finds the tap recognizer that PageTraverser hooks. A null or empty gesture list gives null;
 * otherwise it returns the first TapGestureRecognizer whose NumberOfTapsRequired is 1.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    internal static class AlsatoGestureAnalyzer
    {
        internal static TapGestureRecognizer getTapGestureRecognizerWithOneTap(IList<IGestureRecognizer> gestures)
        {
            if (gestures == null || gestures.Count == 0) return null;

            return gestures.OfType<TapGestureRecognizer>()
                .First(tapRecognizer => tapRecognizer.NumberOfTapsRequired == 1);
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
