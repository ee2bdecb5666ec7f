/*
 * Code-behind for the messages inbox page that restyles the border of the date sort control
 * whenever the inbox message list changes. The constructor resolves the view model from the
 * container, binds the page to it, and subscribes two handlers to its Messages collection. On each
 * change, DateSortToggle runs first and then SortList. SortList may call
 * updatedDateSortToDarkMode, whose stroke then replaces the one DateSortToggle just set. Both
 * handlers read the current app theme each time instead of caching it.
 */
#nullable disable
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Core.SdkLogger;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Interface;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Microsoft.Maui.Controls;
using Serilog;
using System;
using CommunityToolkit.Maui.Views;
using Pelvitix.PellaRel.Core.Base;
using System.Collections.Specialized;
using Logger = Pelvitix.PellaRel.Core.SdkLogger.Logger;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using static Pelvitix.PellaRel.Domain.Base64ImageExtensions.Base64ImageExtensions;
using Pelvitix.PellaRel.Application.Common.Constants;
using Pelvitix.PellaRel.Application.Core.Views.Popup;
using Pelvitix.PellaRel.Application.Core.Views.Rewards.RewardsPage;
using Pelvitix.PellaRel.Domain.PatientEngagement.PatientTasks.Popup;
using Pelvitix.PellaRel.Core.Utilities;
namespace Pelvitix.PellaRel.Application.Core.Views.Messages
{
    public partial class MessagesInboxView : ContentPage
    {
        private readonly ILogger _logger;
        private MessagesInboxViewModel _messagesInboxViewModel;

        public MessagesInboxView()
        {
            InitializeComponent();
            Label toolbarItem = new Label();
            toolbarItem.Text = "Edit";
            toolbarItem.TextColor = Color.FromArgb(Utilities.ThemeColor.IfYouNeedSupportThemeColor);

            Label toolbarCancelItem = new Label();
            toolbarCancelItem.Text = ApplicationConstants.LblCancel;
            toolbarCancelItem.TextColor = Color.FromArgb(Utilities.ThemeColor.IfYouNeedSupportThemeColor);

            // The chained assignment stores the resolved view model in the field and also makes it
            // the page's binding context. It must come before the subscriptions, which dereference
            // the field.
            base.BindingContext = _messagesInboxViewModel = ViewModelContainer.Container.Resolve<MessagesInboxViewModel>();
            // Handlers run in the order they are added, so DateSortToggle styles the control first
            // and SortList can then overwrite that styling.
            _messagesInboxViewModel.Messages.CollectionChanged += DateSortToggle;
            _messagesInboxViewModel.Messages.CollectionChanged += SortList;

        }

        private async void OnBackButtonClicked(object sender, EventArgs e)
        {
            // Removes this page from the top of the shell's navigation stack.
            await Shell.Current.Navigation.PopAsync();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The back arrow SVG is reloaded into backButtonImage, with the given colour, every
            // time the page appears.
            CrossPlatformImageView.LoadSVGFile("backarrow.svg", "#512BD4", backButtonImage);
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void ClickView_Clicked(object sender, EventArgs e)
        {

        }

        private void DateSortToggle(object? sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                //Adding a border to the sort control button
                if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == AppTheme.Light)
                {
                    // In the light theme the control gets a rounded outline that is 2 units thick.
                    dateSort.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle();
                    dateSort.StrokeThickness = 2;
                    dateSort.Stroke = new SolidColorBrush(Utilities.ThemeColor.MyInformationFilterStroke);
                }
                else
                {
                    // Clearing the shape, thickness and brush together leaves no visible border in
                    // any non-light theme.
                    dateSort.StrokeShape = null;
                    dateSort.StrokeThickness = 0;
                    dateSort.Stroke = null;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. The handler runs inside the collection
                // change notification, so a rethrown exception would reach the code that changed
                // the list.
                _logger.Error(ApplicationLoggingConstants.MESSAGES, "There was an exception while adding a button border.", ex);
            }
        }
        private void SortList(object? s, NotifyCollectionChangedEventArgs? e)
        {
            // The border is restyled only when this theme check returns false. Otherwise the
            // styling from DateSortToggle stays in place.
            if (!Microsoft.Maui.Controls.Application.Current.RequestedTheme.CanBeThemeChanged())
            {
                updatedDateSortToDarkMode();
            }
        }
        private void updatedDateSortToDarkMode()
        {
            try
            {
                //Selected sort button border in dark mode
                if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == AppTheme.Dark)
                {
                    // In the dark theme the outline uses the dark stroke colour. In the light
                    // theme it uses the same colour DateSortToggle applies.
                    dateSort.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle();
                    dateSort.StrokeThickness = 2;
                    dateSort.Stroke = new SolidColorBrush(Utilities.ThemeColor.MyInformationFilterStrokeDark);
                }
                else if (Microsoft.Maui.Controls.Application.Current.RequestedTheme == AppTheme.Light)
                {
                    dateSort.StrokeShape = new Microsoft.Maui.Controls.Shapes.RoundRectangle();
                    dateSort.StrokeThickness = 2;
                    dateSort.Stroke = new SolidColorBrush(Utilities.ThemeColor.MyInformationFilterStroke);
                }
                else
                {
                    // This branch is reached when the theme is neither Dark nor Light, for example
                    // AppTheme.Unspecified, and it removes the border.
                    dateSort.StrokeShape = null;
                    dateSort.StrokeThickness = 0;
                    dateSort.Stroke = null;
                }

            }
            catch (Exception ex)
            {
                _logger.Error(ApplicationLoggingConstants.MESSAGES, "There was an exception while adding a button border.", ex);
            }

        }
    }
}
