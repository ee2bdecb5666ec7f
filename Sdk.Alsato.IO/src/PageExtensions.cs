/*
 * Resolves the page the user is looking at by walking the MAUI page hierarchy. A public dispatcher
 * switches on the runtime type and recurses through navigation, tab, flyout and Shell containers
 * until it reaches a leaf TemplatedPage. Two helpers then pick among a modal top, a
 * navigation-stack top and a fallback page, in that order of priority. Unknown page types are
 * logged and give null.
 */
using System.Linq;
using Microsoft.Maui.Controls;

#pragma warning disable CA1416 // Validate platform compatibility
namespace Sdk.Alsato.IO
{
    internal static class PageExtensions
    {
        internal static TemplatedPage GetCurrentContentPage(this Page page)
        {
            // ContentPage is tested before its base TemplatedPage; with the order reversed, the
            // compiler would reject the ContentPage case as subsumed. Each call below binds to the
            // private overload for the narrowed type.
            switch (page)
            {
                case NavigationPage navigation:
                    return navigation.GetCurrentContentPage();
                case TabbedPage tabbed:
                    return tabbed.GetCurrentContentPage();
                case FlyoutPage flyout:
                    return flyout.GetCurrentContentPage();
                case ContentPage contentPage:
                    return contentPage.GetCurrentContentPage();
                case TemplatedPage templatedPage:
                    return templatedPage.GetCurrentContentPage();
                case Shell shell:
                    return shell.GetCurrentContentPage();
                // Catches any other page container by following its CurrentPage.
                case IPageContainer<Page> pageContainer:
                    return pageContainer.CurrentPage.GetCurrentContentPage();
                default:
                    var currentPageType = page.GetType().ToString();
                    AlsatoLogger.Error("Current page of type " + currentPageType + " is unidentified");
                    break;
            }

            return null;
        }

        private static ContentPage GetCurrentContentPage(this NavigationPage navigation)
        {
            TemplatedPage modalStack = null;
            TemplatedPage mainStack = null;
            // LastOrDefault takes the top of each stack, or null when the stack is empty.
            var modalPage = navigation.Navigation.ModalStack.LastOrDefault();
            var mainStackTopItem = navigation.Navigation.NavigationStack.LastOrDefault();

            // Entries that are the NavigationPage itself are skipped, because resolving them would
            // recurse into this method without end.
            if (modalPage != null && modalPage != navigation)
            {
                modalStack = modalPage.GetCurrentContentPage();
            }

            if (mainStackTopItem != null && mainStackTopItem != navigation)
            {
                mainStack = mainStackTopItem.GetCurrentContentPage();
            }

            TemplatedPage rootPage = null;
            if (navigation.RootPage != navigation)
            {
                rootPage = navigation.RootPage.GetCurrentContentPage();
            }

            // Priority is modal, then stack top, then root. For example, a modal ContentPage over
            // a pushed page wins. With no modal, the pushed page wins. The root is used only when
            // both of the others resolve to nothing or to a non-ContentPage page.
            return GetCurrentContentPage(mainStack, modalStack, rootPage);
        }

        private static ContentPage GetCurrentContentPage(TemplatedPage mainStack, TemplatedPage modalStack, TemplatedPage rootPage)
        {
            if (modalStack != null && modalStack is ContentPage modalPage)
            {
                return modalPage;
            }

            if (mainStack != null && mainStack is ContentPage stackPage)
            {
                return stackPage;
            }

            if (rootPage != null && rootPage is ContentPage rootContentPage)
            {
                return rootContentPage;
            }

            return null;
        }

        /// <summary>
        /// Used by Shell, whose stack entries are not resolved recursively, so only entries that
        /// are themselves ContentPage count.
        /// </summary>
        private static Page GetCurrentContentPage(Page mainStack, Page modalStack, Page rootPage)
        {
            if (modalStack != null && modalStack is ContentPage modalPage)
            {
                return modalPage;
            }

            if (mainStack != null && mainStack is ContentPage stackPage)
            {
                return stackPage;
            }

            if (rootPage != null && rootPage is ContentPage rootContentPage)
            {
                return rootContentPage;
            }

            return null;
        }

        private static TemplatedPage GetCurrentContentPage(this FlyoutPage flyout)
        {
            // While the flyout pane is open, its page counts as current without descending into
            // it. A Flyout that is not a TemplatedPage gives null.
            if (flyout.IsPresented)
            {
                return flyout.Flyout as TemplatedPage;
            }
            
            if (flyout.Detail == null)
            {
                return null;
            }

            return flyout.Detail.GetCurrentContentPage();
        }

        /// <summary>
        /// Only the selected tab is checked; a null CurrentPage gives null.
        /// </summary>
        private static ContentPage GetCurrentContentPage(this TabbedPage tabbed)
        {
            // Only the selected tab is checked. A tab that is a container is unwrapped to its
            // visible leaf page.
            return tabbed.CurrentPage?.GetCurrentContentPage() as ContentPage;
        }

        /// <summary>
        /// The modal top of Shell.Navigation beats its navigation-stack top, which beats
        /// Shell.CurrentPage. When Navigation is null, the stacks stay null and CurrentPage alone
        /// decides.
        /// </summary>
        private static TemplatedPage GetCurrentContentPage(this Shell shell)
        {
            Page mainStack = null;
            Page modalStack = null;
            var currentPage = shell.CurrentPage;

            if (shell.Navigation != null)
            {
                mainStack = shell.Navigation.NavigationStack.LastOrDefault();
                modalStack = shell.Navigation.ModalStack.LastOrDefault();
            }

            return GetCurrentContentPage(mainStack, modalStack, currentPage) as ContentPage;
        }

        /// <summary>
        /// Leaf pages resolve to themselves and end the recursion.
        /// </summary>
        private static TemplatedPage GetCurrentContentPage(this TemplatedPage templatedPage)
        {
            return templatedPage;
        }

        private static ContentPage GetCurrentContentPage(this ContentPage contentPage)
        {
            return contentPage;
        }
    }
}
#pragma warning restore CA1416 // Validate platform compatibility
