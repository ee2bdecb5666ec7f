/*
 * Drives a sign-up form with an email entry and a password entry. Text setters and focus commands
 * switch each entry's border between selected, default and error colors, show or hide a tooltip
 * for each field and the password instructions, and recompute whether the Next button is enabled.
 * Pressing Next runs ValidateSignUpEmailAndPassword, which sets the error state for whichever
 * fields fail. Only when both fields pass are the credentials stored on the user's account setup
 * request and navigation moves to the device serial number page. Page appearing and disappearing
 * bracket an action opened through IPrisatix, and platform events can clear the password or reset
 * navigation.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Prisatix.MAUI;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn;

public class SignUpViewModel : ViewModelBase
{
    private string _emailText = string.Empty;
    private string _passwordText = string.Empty;
    private BorderFocusColor _isEmailFocused;
    private BorderFocusColor _isPasswordFocused;
    private bool _isNextButtonFocused;
    private bool _isEmailToolTipVisible;
    private bool _isInstructionsVisible;
    private bool _isPasswordToolTipVisible;
    private bool _emailIsValid;
    private readonly BorderFocusColor _selectedBorderColor;
    private readonly BorderFocusColor _defaultBorderColor;
    private readonly BorderFocusColor _errorBorderColor;
    /// <summary>
    /// Handle returned by EnterAction when the page appears and closed with LeaveAction when it
    /// disappears.
    /// </summary>
    private IAction myVitalsLoader;

    public string EmailText
    {
        get => _emailText;
        set
        {
            // Any edit to a non-null current value marks the entry as selected, so typing brings
            // back the highlight even after an error color was shown.
            if (_emailText != value && _emailText != null)
            {
                IsEmailFocused = _selectedBorderColor;
            }

            // The text is stored before the tooltip is hidden and the Next state is computed, so
            // EnableOrDisableNextButton sees both the new text and the cleared tooltip. For
            // example, typing into an email field that is in error hides its tooltip and can
            // re-enable Next.
            SetProperty(ref _emailText, value);
            IsEmailToolTipVisible = false;
            SetIsNextButtonFocused(EnableOrDisableNextButton());
        }
    }

    public string PasswordText
    {
        get => _passwordText;
        set
        {
            if (_passwordText != value && _passwordText != null)
            {
                IsPasswordFocused = _selectedBorderColor;
            }

            SetProperty(ref _passwordText, value);

            IsPasswordToolTipVisible = false;
            // Editing the password always brings back the instructions, which the error paths of
            // validation hide.
            InstructionsVisible = true;

            SetIsNextButtonFocused(EnableOrDisableNextButton());
        }
    }

    public BorderFocusColor IsPasswordFocused
    {
        get => _isPasswordFocused;
        set => SetProperty(ref _isPasswordFocused, value);
    }

    public BorderFocusColor IsEmailFocused
    {
        get => _isEmailFocused;
        set => SetProperty(ref _isEmailFocused, value);
    }

    public bool IsNextButtonFocused
    {
        get => _isNextButtonFocused;
        set => SetProperty(ref _isNextButtonFocused, value);
    }

    public bool IsEmailToolTipVisible
    {
        get => _isEmailToolTipVisible;
        set => SetProperty(ref _isEmailToolTipVisible, value);
    }

    public bool IsEmailValid
    {
        get => _emailIsValid;
        set => SetProperty(ref _emailIsValid, value);
    }

    public bool InstructionsVisible
    {
        get => _isInstructionsVisible;
        set => SetProperty(ref _isInstructionsVisible, value);
    }

    public bool IsPasswordToolTipVisible
    {
        get => _isPasswordToolTipVisible;
        set => SetProperty(ref _isPasswordToolTipVisible, value);
    }

    public ICommand NextButtonCommand => new Command(OnNextButtonClick);

    public ICommand EntryEmailFocusCommand => new Command(OnEmailEntryFocus);

    /// <summary>
    /// 1 selects the email branch of HandleEntryUnFocus, while the password commands pass 2.
    /// </summary>
    public ICommand EntryEmailUnFocusCommand => new Command(() => HandleEntryUnFocus(1));

    public ICommand EntryPasswordFocusCommand => new Command(OnPasswordEntryFocus);

    public ICommand EntryPasswordUnFocusCommand => new Command(OnPasswordEntryUnFocus);

    public override void OnPageAppearing(object sender, System.EventArgs e)
    {
        // The action is keyed by this view model's full type name.
        myVitalsLoader = ApplicationContainer.Resolve<IPrisatix>().EnterAction(GetType().FullName);
        base.OnPageAppearing(sender, e);
    }

    public override void OnPageDisappearing(object sender, System.EventArgs e)
    {
        base.OnPageDisappearing(sender, e);
        // Relies on OnPageAppearing having run first, since that is where the action is assigned.
        myVitalsLoader.LeaveAction();
    }

    private bool EnableOrDisableNextButton()
    {
        // Next is enabled only when both fields are non-empty and no tooltip is shown. For
        // example, email "a" with an empty password gives false.
        return EmailText.Length > 0 && PasswordText.Length > 0
                                    && !IsEmailToolTipVisible && !IsPasswordToolTipVisible;
    }

    private void HandleEntryFocus(int fieldType)
    {
        // Any fieldType other than 1 is handled as password.
        if (fieldType == 1) //email
        {
            // While an error tooltip is showing, focusing keeps the error border instead of
            // switching to the selected color.
            if (IsEmailToolTipVisible)
                return;
            IsEmailToolTipVisible = false;
            IsEmailFocused = _selectedBorderColor;
        }
        else //password
        {
            if (IsPasswordToolTipVisible)
                return;
            IsPasswordToolTipVisible = false;
            InstructionsVisible = true;
            IsPasswordFocused = _selectedBorderColor;
        }
    }

    private void HandleEntryUnFocus(int fieldType)
    {
        if (fieldType == 1) //email
        {
            // Leaving a field that is in error keeps its error border; otherwise the border
            // returns to the default color.
            if (!IsEmailToolTipVisible)
            {
                IsEmailToolTipVisible = false;
                IsEmailFocused = _defaultBorderColor;
            }
        }
        else //password
        {
            if (!IsPasswordToolTipVisible)
            {
                IsPasswordToolTipVisible = false;
                IsPasswordFocused = _defaultBorderColor;
            }
        }
    }

    private void SetIsNextButtonFocused(bool enableOrDisableNextButton)
    {
        IsNextButtonFocused = enableOrDisableNextButton;
    }

    /// <summary>
    /// Returns true when at least one field fails and false when both pass. Email validity is read
    /// from IsEmailValid as currently set, and password validity comes from
    /// PasswordValidator.Validate. Each branch sets the tooltip and border of both fields, so no
    /// state from an earlier check is left behind.
    /// </summary>
    public bool ValidateSignUpEmailAndPassword()
    {
        // Verify that none of the field are valid.
        if (!IsEmailValid && !PasswordValidator.Validate(PasswordText))
        {
            IsEmailToolTipVisible = true;
            IsPasswordToolTipVisible = true;
            InstructionsVisible = false;
            IsEmailFocused = _errorBorderColor;
            IsPasswordFocused = _errorBorderColor;
            return true;
        }
        // verify email address is valid
        else if (!IsEmailValid)
        {
            IsEmailToolTipVisible = true;
            IsPasswordToolTipVisible = false;
            InstructionsVisible = true;
            IsEmailFocused = _errorBorderColor;
            IsPasswordFocused = _defaultBorderColor;
        }
        // verify passwords is valid
        else if (!PasswordValidator.Validate(PasswordText))
        {
            IsPasswordToolTipVisible = true;
            InstructionsVisible = false;
            IsEmailToolTipVisible = false;
            IsEmailFocused = _defaultBorderColor;
            IsPasswordFocused = _errorBorderColor;
        }
        else
        {
            IsEmailToolTipVisible = false;
            IsPasswordToolTipVisible = false;
            InstructionsVisible = true;
            IsEmailFocused = _defaultBorderColor;
            IsPasswordFocused = _defaultBorderColor;
            return false;
        }

        // Reached from the two branches where exactly one field fails.
        return true;
    }

    public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
    {
        if (platformEvent == PlatformEvents.ConfigurationChanged)
        {
            // Goes through the setter, so the instructions reappear and Next is recomputed as
            // disabled.
            PasswordText = string.Empty;
        }
        else if (platformEvent == PlatformEvents.PageAppeared)
        {
            GetPlatformStatusCheckAsync((status) =>
            {
                // Any result other than success for the mobile service check sends navigation back
                // to SignUpSignInViewModel.
                if (status[(int)PlatformStatus.StatusType.Mobileservice] != PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS)
                {
                    v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>();
                }
            }).ConfigureAwait(false);
        }

        base.HandleAppPlatformEvent(platformEvent);
    }

    private async void OnNextButtonClick()
    {
        if (ValidateSignUpEmailAndPassword())
        {
            // Validation has just shown at least one tooltip, so this disables Next until the user
            // edits a field.
            SetIsNextButtonFocused(EnableOrDisableNextButton());
            return;
        }

        // The credentials are stored on the account setup request before navigating to the next
        // setup step.
        v_PellaRelUser.AccountSetupRequest.UserName = EmailText;
        v_PellaRelUser.AccountSetupRequest.Password = PasswordText;
        await v_NavigationService.NavigateToAsync<DeviceSerialNumberViewModel>(null, false, true);
    }

    private void OnEmailEntryFocus()
    {
        HandleEntryFocus(1);
    }

    private void OnPasswordEntryFocus()
    {
        HandleEntryFocus(2);
    }

    private void OnPasswordEntryUnFocus()
    {
        HandleEntryUnFocus(2);
    }
}
