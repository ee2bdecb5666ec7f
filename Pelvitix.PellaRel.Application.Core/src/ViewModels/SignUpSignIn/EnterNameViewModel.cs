using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Prisatix.MAUI;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// Enter First and Last Name page view model.
    /// </summary>
    public class EnterNameViewModel : ViewModelBase
    {
        private string _firstNameText = string.Empty;
        private string _lastNameText = string.Empty;
        private BorderFocusColor _isLastNameFocused;
        private BorderFocusColor _isFirstNameFocused;
        private bool _isNextButtonFocused;
        private Prisatix.MAUI.IAction _prisatixActionEnterName;

        /// <summary>
        /// Gets or sets FirstNameText
        /// </summary>
        public string FirstNameText
        {
            get
            {
                return _firstNameText;
            }

            set
            {
                SetProperty(ref _firstNameText, value);
                IsNextButtonFocused = _firstNameText.Length > 0 && _lastNameText.Length > 0 && _firstNameText.Length <= 50 &&
                                      _lastNameText.Length <= 50 &&
                                      HasValidCharactersEntered(_firstNameText) && HasValidCharactersEntered(_lastNameText);
            }
        }

        /// <summary>
        /// Gets or sets Last Name Text
        /// </summary>
        public string LastNameText
        {
            get
            {
                return _lastNameText;
            }

            set
            {
                SetProperty(ref _lastNameText, value);
                IsNextButtonFocused = _firstNameText.Length > 0 && _lastNameText.Length > 0 &&
                                      _firstNameText.Length <= 50 && _lastNameText.Length <= 50
                                      && HasValidCharactersEntered(_firstNameText) && HasValidCharactersEntered(_lastNameText);
            }
        }

        /// <summary>
        /// Gets or sets Last Name Focused
        /// </summary>
        public BorderFocusColor IsLastNameFocused
        {
            get
            {
                return _isLastNameFocused;
            }

            set => SetProperty(ref _isLastNameFocused, value);
        }

        /// <summary>
        /// Gets or sets First Name has focused.
        /// </summary>
        public BorderFocusColor IsFirstNameFocused
        {
            get
            {
                return _isFirstNameFocused;
            }

            set => SetProperty(ref _isFirstNameFocused, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether Next Button focused.
        /// </summary>
        public bool IsNextButtonFocused
        {
            get
            {
                return _isNextButtonFocused;
            }

            set
            {
                SetProperty(ref _isNextButtonFocused, value);
            }
        }

        /// <summary>
        /// Gets the Command for navigating to the sign up page.
        /// </summary>
        public ICommand NavigateToSignUpCommand => new Command(NavigateToSignUpCommandExecute);

        /// <summary>
        /// Gets the Command for entering First Name focus.
        /// </summary>
        public ICommand EntryFirstNameFocusCommand => new Command(() => EntryFocusCommandExecute(1));

        /// <summary>
        /// Gets the Command for exiting First Name focus.
        /// </summary>
        public ICommand EntryFirstNameUnFocusCommand => new Command(() => UnFocusCommandExecute(1));

        /// <summary>
        /// Gets the Command for entering Last Name focus.
        /// </summary>
        public ICommand EntryLastNameFocusCommand => new Command(() => EntryFocusCommandExecute(2));

        /// <summary>
        /// Gets the Command for exiting Last Name focus.
        /// </summary>
        public ICommand EntryLastNameUnFocusCommand => new Command(() => UnFocusCommandExecute(2));

        /// <summary>
        /// Gets the Command for Next Button
        /// </summary>
        public ICommand SignUpLoginCommand => new Command(NavigateToCareLinkClinicLocationPage);

        /// <summary>
        /// Called when the page is about to appear
        /// </summary>
        /// <param name="sender">Sender to get called when the page is about to appear</param>
        /// <param name="e">Arguments to get called when the page is about to appear</param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            _prisatixActionEnterName = ApplicationContainer.Resolve<IPrisatix>().EnterAction(typeof(SignUpSignInViewModel).FullName);
            base.OnPageAppearing(sender, e);
        }

        /// <summary>
        /// Called when the page is set to disappear
        /// </summary>
        /// <param name="sender">Object sender by the compiler</param>
        /// <param name="e">Event arguments sent by the compiler</param>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            _prisatixActionEnterName.LeaveAction();
        }

        private void NavigateToCareLinkClinicLocationPage()
        {
            this.v_NavigationService.NavigateToAsync<SignInClinicLocationViewModel>(true, false, true);
        }

        private async void NavigateToSignUpCommandExecute()
        {
            this.v_PellaRelUser.AccountSetupRequest.FirstName = FirstNameText;
            this.v_PellaRelUser.AccountSetupRequest.LastName = LastNameText;
            await this.v_NavigationService.NavigateToAsync<SignUpViewModel>(null, false, true);
        }

        /// <summary>
        /// Common function to set EntryFocusCommand based on the selected type of Entry
        /// </summary>
        /// <param name="id">Identifier representing the Entry control: 1 for first name,
        /// any other value for last name</param>
        private void EntryFocusCommandExecute(int id)
        {
            if (id == 1)
            {
                IsFirstNameFocused = BorderFocusColor.Focused;
            }
            else
            {
                IsLastNameFocused = BorderFocusColor.Focused;
            }
        }

        /// <summary>
        /// Common function to set UnFocusCommand based on the selected type of Entry
        /// </summary>
        /// <param name="id">Identifier representing the Entry control: 1 for first name,
        /// any other value for last name</param>
        private void UnFocusCommandExecute(int id)
        {
            if (id == 1)
            {
                IsFirstNameFocused = BorderFocusColor.UnFocused;
            }
            else
            {
                IsLastNameFocused = BorderFocusColor.UnFocused;
            }
        }

        /// <summary>
        /// Enables/Disables Next button
        /// </summary>
        /// <param name="enableNextButton">flag to enable/disable Next button</param>
        private void EnableNextButton(bool enableNextButton)
        {
            IsNextButtonFocused = enableNextButton;
        }

        /// <summary>
        /// Check for Valid characters.
        /// </summary>
        /// <param name="entryString">Holds the Entry String</param>
        /// <returns>true if the string has valid characters</returns>
        private bool HasValidCharactersEntered(string entryString)
        {
            var actualLength = entryString.Length;
            var spaceCount = 0;
            var chrArray = entryString.ToCharArray();
            var index = 0;

            // Counts the spaces in the entry text
            while (index < chrArray.Length)
            {
                if (chrArray[index] == ' ')
                {
                    spaceCount += 1;
                }

                index++;
            }

            // Validation check for the entry text
            if (actualLength == spaceCount)
            {
                // The entry text holds only spaces
                return false;
            }
            else
            {
                // All validation checks passed successfully
                return true;
            }
        }

        /// <summary>
        /// Handles the app platform events and re-checks the platform status on a version check.
        /// </summary>
        /// <param name="platformEvent">Platform event</param>
        public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            if (PlatformEvents.VersionCheck == platformEvent)
            {
                this.GetPlatformStatusCheckAsync(statuses =>
                {
                    if (statuses[0] != PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS)
                    {
                        v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>(null);
                    }
                }).ConfigureAwait(false);
            }

            base.HandleAppPlatformEvent(platformEvent);
        }
    }
}
