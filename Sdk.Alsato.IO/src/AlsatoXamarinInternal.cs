using System.Reflection;
using Microsoft.Maui.Controls;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    public class AlsatoXamarinInternal
    {
        // The traverser hooks taps for the Android SDK's touch delegates: PageTraverser needs Android.
#if ANDROID
        private PageTraverser pageTraverser = new PageTraverser();
#endif
        private const string FlyoutContentViewFieldName = "_flyoutContentView";

        /// <summary>
        /// Traverses the Shell flyout content, header and footer on every call, so taps in the
        /// drawer get hooked as well. Any failure gives null.
        /// </summary>
        internal TemplatedPage GetCurrentContent()
        {
            try
            {
                if (Application.Current == null)
                {
                    AlsatoLogger.Error("Application.Current == null");
                    return null;
                }

                var currentPage = Application.Current.MainPage;
                if (currentPage == null) return null;

#if ANDROID
                if (currentPage is Shell shell)
                {
                    // The flyout content view is read from a private Shell field. If the name is
                    // not found, the lookup gives null and that part is skipped.
                    var flayoutField = typeof(Shell)
                        .GetField(FlyoutContentViewFieldName, BindingFlags.NonPublic | BindingFlags.Instance);
                    var shellContent = flayoutField?.GetValue(shell);
                    if (shellContent != null) pageTraverser.Traverse(shellContent as View);

                    if (shell.FlyoutFooter is View shellFooter) pageTraverser.Traverse(shellFooter);
                    if (shell.FlyoutHeader is View shellHeader) pageTraverser.Traverse(shellHeader);
                }
#endif

                return PageAnalyzer.GetCurrentContentPage(currentPage);
            }
            catch (System.Exception e)
            {
                AlsatoLogger.Warn("GetCurrentContent", e);
                return null;
            }
        }

        internal void PageChanged()
        {
            var page = GetCurrentContent();
            if (page == null)
            {
                return;
            }

            if (page is ContentPage currentPage)
            {
#if ANDROID
                pageTraverser.Traverse(currentPage);
#endif
            }
            else
            {
                AlsatoLogger.Info("Current page is not ContentPage, It is not supported. Page ID: " + page.GetType().ToString());
            }
        }

        /// <summary>
        /// The screen id is the runtime type name of the current page. An empty string means no
        /// page could be resolved.
        /// </summary>
        internal string XamarinGetScreenId()
        {
            var page = GetCurrentContent();
            if (page == null)
            {
                return string.Empty;
            }
            return page.GetType().ToString();
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
