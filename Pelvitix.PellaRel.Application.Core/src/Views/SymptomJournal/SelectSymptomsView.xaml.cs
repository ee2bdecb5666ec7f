using System.ComponentModel;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    public partial class SelectSymptomsView : ContentPage
    {
        /// <summary>
        /// Flag for text entry show or hide
        /// </summary>
        private bool isKeyboardShowing;

        /// <summary>
        /// Dependency service instance
        /// </summary>
        private readonly IDependencyService dependencyService;

        /// <summary>
        /// Cross platform service instance
        /// </summary>
        private readonly ICrossPlatformService crossPlatformService;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectSymptomsView" /> class.
        /// </summary>
        public SelectSymptomsView()
        {
            // Services are resolved before InitializeComponent, so they are set before any
            // XAML-wired handler can run.
            dependencyService = ViewModelLocator.Resolve<IDependencyService>();
            crossPlatformService = ViewModelLocator.Resolve<ICrossPlatformService>();
            InitializeComponent();
            SymptomListView.ItemTemplate = new DataTemplate(CreateSymptomCell);
        }

        /// <summary>
        /// List view on property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void AddOtherSymptom_OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
            {
                // Attempt to clear EntryCell focus when view disappears
                if (!CloseImageButton.IsVisible)
                {
                    SymptomNameEntryCell.Unfocus();
                }
            }
        }

        /// <summary>
        /// Symptom name entry focus changed
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Focus change event arguments</param>
        private void OnSymptomNameChanged(object sender, FocusEventArgs e)
        {
            MobilePlatform osType = crossPlatformService.GetMobilePlatform();
            // While a popup is open the swap is skipped; on Android the keyboard raised by the
            // focus is hidden so it does not cover the popup.
            if (ViewModelLocator.Resolve<IPopUpService>().GetCurrentPopup() != PopUpNames.None)
            {
                if (osType == MobilePlatform.Android)
                {
                    dependencyService.Get<IKeyboardHelper>().HideKeyboard();
                }

                return;
            }

            // Guards against running the swap twice when focus events repeat while the free-text
            // entry is already showing.
            if (isKeyboardShowing)
            {
                return;
            }

            CloseImageButton.IsVisible = true;
            OtherSymptomStackLayout.IsVisible = true;
            // On iOS the free-text entry is focused here so the keyboard moves to it; on Android
            // this handler does not move focus.
            if (osType == MobilePlatform.iOS)
            {
                // Focus is given while the stack layout is already visible, since a hidden entry
                // cannot take focus.
                OtherSymptomEntry.Focus();
            }

            OtherSymptomTapLayout.IsVisible = false;
            SymptomNameEntryCell.IsVisible = false;
            AddOtherSymptomBorder.IsVisible = false;
            SymptomNameLabelLayout.IsVisible = false;
            // Set last so the guards above see the swap as done only once every layout change has
            // been applied.
            isKeyboardShowing = true;
        }

        /// <summary>
        /// Close other symptom section
        /// </summary>
        /// <param name="sender">Sender view.</param>
        /// <param name="e">The e.</param>
        private void OnOtherSymptomTapped(object sender, System.EventArgs e)
        {
            MobilePlatform osType = crossPlatformService.GetMobilePlatform();
            // Closing does nothing unless the free-text entry was opened, so a stray tap leaves
            // the layout unchanged.
            if (isKeyboardShowing)
            {
                dependencyService.Get<IKeyboardHelper>().HideKeyboard();
                if (osType == MobilePlatform.iOS)
                {
                    OtherSymptomEntry.Unfocus();
                }

                OtherSymptomTapLayout.IsVisible = true;
                SymptomNameEntryCell.IsVisible = true;
                // Clears the original field so the next focus starts empty.
                SymptomNameEntryCell.Text = string.Empty;
                AddOtherSymptomBorder.IsVisible = true;
                SymptomNameLabelLayout.IsVisible = true;
                CloseImageButton.IsVisible = false;
                OtherSymptomStackLayout.IsVisible = false;
                // Resetting the flag lets the next focus or tap open the free-text entry again.
                isKeyboardShowing = false;
            }
        }

        /// <summary>
        /// A symptom's delete button: the symptom name entry gives up the focus, so that the keyboard
        /// does not cover the delete warning.
        /// </summary>
        private void OnSymptomActionClicked(object sender, System.EventArgs e)
        {
            SymptomNameEntryCell.Unfocus();
        }

        /// <summary>
        /// Entry focused
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Focus change event arguments</param>
        private void OnSymptomNameFocused(object sender, System.EventArgs e)
        {
            // Shares the flag with OnSymptomNameChanged, so whichever handler fires first does the
            // swap and the other returns.
            if (isKeyboardShowing)
            {
                return;
            }

            CloseImageButton.IsVisible = true;
            OtherSymptomStackLayout.IsVisible = true;
            // Unlike OnSymptomNameChanged, focus moves on every platform here.
            OtherSymptomEntry.Focus();
            OtherSymptomTapLayout.IsVisible = false;
            SymptomNameEntryCell.IsVisible = false;
            AddOtherSymptomBorder.IsVisible = false;
            SymptomNameLabelLayout.IsVisible = false;
            isKeyboardShowing = true;
        }
    }
}
