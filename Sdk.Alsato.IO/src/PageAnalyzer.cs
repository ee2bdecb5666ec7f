/*
 * A null-safe entry point: a null page gives null, and any other page is resolved by the
 * GetCurrentContentPage extension in PageExtensions.
 */
using Microsoft.Maui.Controls;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    internal static class PageAnalyzer
    {
        internal static TemplatedPage GetCurrentContentPage(Page page)
        {

            if (page == null) return null;
            return page.GetCurrentContentPage();
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
