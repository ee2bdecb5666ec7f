/*
 * Backs a page with an expandable section: two opposite flags decide whether the "more" or "less"
 * control shows, the More and Less commands flip them through one helper, and the I-understand
 * command resets navigation to the main tabbed page's view model.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.ForceQuit

{
    public class ForceQuitViewModel : ViewModelBase
    {
        /// <summary>
        /// Every writer in this class keeps these two flags opposite; the constructor starts with
        /// More shown and Less hidden.
        /// </summary>
        private bool isMoreVisible;
        private bool isLessVisible;

        public bool IsMoreVisible
        {
            get => isMoreVisible;
            set => SetProperty(ref isMoreVisible, value);
        }

        public bool IsLessVisible
        {
            get => isLessVisible;
            set => SetProperty(ref isLessVisible, value);
        }

        public ForceQuitViewModel()
        {
            IsLessVisible = false;
            IsMoreVisible = true;
        }

        public ICommand MoreButtonCommand
        {
            // A new Command is built on each read, so bindings that read the property twice get
            // different instances.
            get =>
                new Command(() =>
                {
                    MoreOrLess(true);
                });
        }

        public ICommand LessButtonCommand
        {
            get =>
                new Command(() =>
                {
                    MoreOrLess(false);
                });
        }
        
        public ICommand IUnderstandButtonCommand
        {
            get =>
                new Command(async () =>
                {
                    await CloseApp();
                });
        }

        /// <summary>
        /// True expands the section (shows Less, hides More); false collapses it back to the
        /// starting state.
        /// </summary>
        private void MoreOrLess(bool toggle)
        {
            if (toggle)
            {
                IsMoreVisible = false;
                IsLessVisible = true;
            }
            else
            {
                IsMoreVisible = true;
                IsLessVisible = false;
            }
        }

        private async Task CloseApp()
        {
            await v_NavigationService.ReInitializeAsync<MainTabbedPageViewModel>(null);
        }
    }
}
