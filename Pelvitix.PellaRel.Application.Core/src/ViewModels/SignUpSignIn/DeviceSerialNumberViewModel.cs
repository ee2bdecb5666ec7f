/*
 * Drives a four-part device serial number form: three letters, three digits, three digits and one
 * letter, each in its own entry with a border state, an enabled flag, a focus flag and a format
 * tooltip flag. Each entry's text-changed command validates its part. It either locks input to
 * that entry and flags an error, or re-enables all entries and moves focus to the next empty one
 * in wrap-around order, and then it recomputes the submit button state. Static Dsn1 to Dsn4 hold
 * the typed parts across instances: GoBack saves them, and the constructor restores and
 * revalidates them. The next command joins the parts into the account setup request and navigates
 * onward, while logout and failed locale-change platform checks clear the saved parts.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Text.RegularExpressions;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Serilog;
using Microsoft.Maui.Controls;
using Prisatix.MAUI;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    /// <summary>
    /// Every bound property setter in this view model goes through SetProperty from ViewModelBase,
    /// and the view reaches the logic through the ICommand properties and the page lifecycle
    /// overrides.
    /// </summary>
    public class DeviceSerialNumberViewModel : ViewModelBase
    {

        #region Private Variables
        /// <summary>
        /// These three flags are always set together by This_SeeExampleMoreImage_Tapped: the prompt
        /// label is shown exactly when the example and its close control are hidden.
        /// </summary>
        private bool _isSeeExampleVisible;
        bool _isSeeExampleLabelVisible;
        bool _isCloseVisible;
        /// <summary>
        /// Border state per entry; in this class these are written only through
        /// StateOfDsnTextEntry, which maps entry numbers 1 to 4 onto them.
        /// </summary>
        private BorderFocusColor _frame1BorderColor;
        private BorderFocusColor _frame2BorderColor;
        private BorderFocusColor _frame3BorderColor;
        private BorderFocusColor _frame4BorderColor;
        /// <summary>
        /// A true tooltip flag marks entry N as a full-length part that failed its format check;
        /// while any of the four is true, submit stays disabled and StateOfDsnToolTip will not
        /// paint a Focused border on any entry.
        /// </summary>
        private bool _IsDsnToolTip1Visible = false;
        private bool _IsDsnToolTip2Visible = false;
        private bool _IsDsnToolTip3Visible = false;
        private bool _IsDsnToolTip4Visible = false;
        /// <summary>
        /// Text of the four parts in printed order. The constructor sets the backing fields to
        /// empty so that the Length checks in the page-load helpers start from a real string.
        /// </summary>
        private string _dsnTextThreeCharacterEntry;
        private string _dsnTextThreeNumberEntry1;
        private string _dsnTextThreeNumberEntry2;
        private string _dsnTextOneCharacterEntry;
        /// <summary>
        /// TextEntryBoxActiveInActiveStatus leaves only one of these true while that entry is
        /// partial or invalid, and AllTextEntryBoxStatus turns all four back on.
        /// </summary>
        private bool _isEnabledTextEntry1 = false;
        private bool _isEnabledTextEntry2 = false;
        private bool _isEnabledTextEntry3 = false;
        private bool _isEnabledTextEntry4 = false;
        /// <summary>
        /// Focus request flags; whenever one entry takes focus through FocusOnEntryField, the other
        /// three are cleared.
        /// </summary>
        private bool _focusEntry1 = false;
        private bool _focusEntry2 = false;
        private bool _focusEntry3 = false;
        private bool _focusEntry4 = false;
        /// <summary>
        /// Four-slot buffer, allocated in the constructor and filled by AddDeviceSerialNumber in
        /// entry order.
        /// </summary>
        private readonly string[] _deviceSerialNumber;
        private bool _isSubmitButtonEnabled;
        /// <summary>
        /// Timing action opened in OnPageAppearing and closed in OnPageDisappearing.
        /// </summary>
        IAction _performanceTimer;
        /// <summary>
        /// Each access builds a logger tagged with the SourceContext DeviceSerialNumberPage.
        /// </summary>
        static Serilog.ILogger logger => Log.Logger.ForContext("SourceContext", "DeviceSerialNumberPage", false);
        /// <summary>
        /// Static copies of the four parts, shared by every instance, so the values outlive a
        /// single view model; GoBack writes them, the page-load helpers read them, and logout or a
        /// failed platform check empties them.
        /// </summary>
        static string _dsn1;
        static string _dsn2;
        static string _dsn3;
        static string _dsn4;
        #endregion
        #region Variables
        public static string Dsn1 { get => _dsn1; set => _dsn1 = value; }
        public static string Dsn2 { get => _dsn2; set => _dsn2 = value; }
        public static string Dsn3 { get => _dsn3; set => _dsn3 = value; }
        public static string Dsn4 { get => _dsn4; set => _dsn4 = value; }
        public bool IsSeeExamplesVisible
        {
            get
            {
                return _isSeeExampleVisible;

            }
            set
            {
                SetProperty(ref _isSeeExampleVisible, value);
            }

        }

        public bool IsSeeExamplesLabelVisible
        {
            get
            {
                return _isSeeExampleLabelVisible;
            }
            set
            {
                SetProperty(ref _isSeeExampleLabelVisible, value);
            }

        }
        public bool IsCloseVisible
        {
            get => _isCloseVisible;
            set => SetProperty(ref _isCloseVisible, value);
        }
        public BorderFocusColor Frame1BorderColor
        {
            get => _frame1BorderColor;
            set => SetProperty(ref _frame1BorderColor, value);
        }

        public BorderFocusColor Frame2BorderColor
        {
            get => _frame2BorderColor;
            set => SetProperty(ref _frame2BorderColor, value);
        }

        public BorderFocusColor Frame3BorderColor
        {
            get => _frame3BorderColor;
            set => SetProperty(ref _frame3BorderColor, value);
        }


        public BorderFocusColor Frame4BorderColor
        {
            get => _frame4BorderColor;
            set => SetProperty(ref _frame4BorderColor, value);
        }


        public bool IsDsnToolTip1Visible
        {
            get { return _IsDsnToolTip1Visible; }
            set { SetProperty(ref _IsDsnToolTip1Visible, value); }
        }


        public bool IsDsnToolTip2Visible
        {
            get { return _IsDsnToolTip2Visible; }
            set { SetProperty(ref _IsDsnToolTip2Visible, value); }
        }


        public bool IsDsnToolTip3Visible
        {
            get => _IsDsnToolTip3Visible; set => SetProperty(ref _IsDsnToolTip3Visible, value);
        }


        public bool IsDsnToolTip4Visible
        {
            get => _IsDsnToolTip4Visible; set => SetProperty(ref _IsDsnToolTip4Visible, value);
        }

        /// <summary>
        /// Bound to the three-letter entry; EntryFrame1TextChangedCommand validates it after each
        /// edit.
        /// </summary>
        public string DsnTextThreeCharacterEntry
        {
            get => _dsnTextThreeCharacterEntry;
            set => SetProperty(ref _dsnTextThreeCharacterEntry, value);
        }

        public string DsnTextThreeNumberEntry1
        {
            get => _dsnTextThreeNumberEntry1;
            set => SetProperty(ref _dsnTextThreeNumberEntry1, value);
        }

        public string DsnTextThreeNumberEntry2
        {
            get => _dsnTextThreeNumberEntry2;
            set => SetProperty(ref _dsnTextThreeNumberEntry2, value);
        }

        public string DsnTextOneCharacterEntry
        {
            get => _dsnTextOneCharacterEntry;
            set => SetProperty(ref _dsnTextOneCharacterEntry, value);
        }
        public bool IsEnabledTextEntry1
        {
            get => _isEnabledTextEntry1;
            set => SetProperty(ref _isEnabledTextEntry1, value);
        }

        public bool IsEnabledTextEntry2
        {
            get => _isEnabledTextEntry2;
            set => SetProperty(ref _isEnabledTextEntry2, value);
        }

        public bool IsEnabledTextEntry3
        {
            get => _isEnabledTextEntry3;
            set => SetProperty(ref _isEnabledTextEntry3, value);
        }

        public bool IsEnabledTextEntry4
        {
            get => _isEnabledTextEntry4;
            set => SetProperty(ref _isEnabledTextEntry4, value);
        }

        /// <summary>
        /// The setter only records the flag; moving focus between entries is coordinated by
        /// FocusOnEntryField, TextEntryBoxActiveInActiveStatus and the text-changed handlers.
        /// </summary>
        public bool FocusEntry1
        {
            get => _focusEntry1;
            set
            {
                SetProperty(ref _focusEntry1, value);
            }
        }

        public bool FocusEntry2
        {
            get => _focusEntry2;
            set => SetProperty(ref _focusEntry2, value);
        }

        public bool FocusEntry3
        {
            get => _focusEntry3;
            set => SetProperty(ref _focusEntry3, value);
        }

        public bool FocusEntry4
        {
            get => _focusEntry4;
            set => SetProperty(ref _focusEntry4, value);
        }


        /// <summary>
        /// Set false in the constructor and otherwise recomputed only by SubmitButtonEnableDisable.
        /// </summary>
        public bool IsSubmitButtonEnable
        {
            get => _isSubmitButtonEnabled;
            set { SetProperty(ref _isSubmitButtonEnabled, value); }
        }


        #endregion Variables

        #region Commands
        /// <summary>
        /// Each access creates a new Command. The async lambda runs as an async void delegate, so
        /// Execute returns before navigation completes and exceptions from NextButtonCommandExecute
        /// are not returned to the caller.
        /// </summary>
        public ICommand NextButtonCommand
        {
            get
            {
                return new Command(async () =>
                {
                    await NextButtonCommandExecute();
                });
            }
        }
        /// <summary>
        /// Argument 1 opens the example view.
        /// </summary>
        public ICommand SeeExampleButtonCommand
        {
            get
            {
                return new Command(() =>
                {
                    This_SeeExampleMoreImage_Tapped(1);


                });
            }
        }
        /// <summary>
        /// Any argument other than 1 closes the example view and restores the prompt label.
        /// </summary>
        public ICommand SeeExampleCloseCommand
        {
            get
            {
                return new Command(() =>
                {
                    This_SeeExampleMoreImage_Tapped(2);
                });
            }
        }

        /// <summary>
        /// Gaining focus goes through StateOfDsnToolTip, so the Focused border is painted only when
        /// no entry currently shows a tooltip.
        /// </summary>
        public ICommand EntryFrame1FocusedCommand
        {
            get
            {
                return new Command(() =>
                {
                    StateOfDsnToolTip(1);

                });
            }
        }

        /// <summary>
        /// Losing focus paints UnFocused when the part is empty, or complete without a tooltip;
        /// otherwise focus is requested back on the same entry.
        /// </summary>
        public ICommand EntryFrame1UnFocusedCommand
        {
            get { return new Command(() => { SetDsnEntryUnFocusedStatus(1); }); }
        }

        public ICommand EntryFrame2FocusedCommand
        {
            get { return new Command(() => { StateOfDsnToolTip(2); }); }
        }

        public ICommand EntryFrame2UnFocusedCommand
        {
            get { return new Command(() => { SetDsnEntryUnFocusedStatus(2); }); }
        }

        public ICommand EntryFrame3FocusedCommand
        {
            get { return new Command(() => { StateOfDsnToolTip(3); }); }
        }

        public ICommand EntryFrame3UnFocusedCommand
        {
            get { return new Command(() => { SetDsnEntryUnFocusedStatus(3); }); }
        }

        public ICommand EntryFrame4FocusedCommand
        {
            get { return new Command(() => { StateOfDsnToolTip(4); }); }
        }

        public ICommand EntryFrame4UnFocusedCommand
        {
            get { return new Command(() => { SetDsnEntryUnFocusedStatus(4); }); }
        }

        /// <summary>
        /// Each text-changed command runs that entry's validation, which ends on every path by
        /// recomputing the submit button.
        /// </summary>
        public ICommand EntryFrame1TextChangedCommand
        {
            get { return new Command(() => { This_DSN_Entry_1_TextChanged(); }); }
        }

        public ICommand EntryFrame2TextChangedCommand
        {
            get { return new Command(() => { This_DSN_Entry_2_TextChanged(); }); }
        }

        public ICommand EntryFrame3TextChangedCommand
        {
            get { return new Command(() => { This_DSN_Entry_3_TextChanged(); }); }
        }

        public ICommand EntryFrame4TextChangedCommand
        {
            get { return new Command(() => { This_DSN_Entry_4_TextChanged(); }); }
        }
        #endregion
        #region Text Entry1 TextChanged
        /// <summary>
        /// At three characters, a letters-only value re-enables all entries and jumps to the first
        /// empty one among entries 2, 3 and 4, while any other value sets tooltip 1, an Error
        /// border and locks input to entry 1. Example: "AB1" fails the letter check and locks entry
        /// 1; "ABC" with entry 2 empty unfocuses entry 1 and focuses entry 2.
        /// </summary>
        internal void This_DSN_Entry_1_TextChanged()
        {
            if (DsnTextThreeCharacterEntry.Length == 3)
            {
                if (CheckAlphabetFormat(DsnTextThreeCharacterEntry))
                {
                    // All entries are enabled before focus moves, because the target entry may
                    // still be disabled by an earlier lock.
                    AllTextEntryBoxStatus();
                    if (string.IsNullOrEmpty(DsnTextThreeNumberEntry1))
                    {
                        // Order matters: StateOfDsnToolTip(2) paints Focused and clears
                        // FocusEntry1, 3 and 4, and then FocusEntry2 is raised. If all other parts
                        // are already filled, none of these branches runs, and both the focus and
                        // entry 1's border stay as they were.
                        SetDsnEntryUnFocusedStatus(1);
                        StateOfDsnToolTip(2);
                        FocusEntry2 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextThreeNumberEntry2))
                    {
                        SetDsnEntryUnFocusedStatus(1);
                        StateOfDsnToolTip(3);
                        FocusEntry3 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextOneCharacterEntry))
                    {
                        SetDsnEntryUnFocusedStatus(1);
                        StateOfDsnToolTip(4);
                        FocusEntry4 = true;
                    }
                }
                else
                {
                    IsDsnToolTip1Visible = true;
                    StateOfDsnTextEntry(1, BorderFocusColor.Error);
                    TextEntryBoxActiveInActiveStatus(1);
                }
            }
            else
            {
                // Clearing the entry re-enables all entries without touching its border or
                // tooltip. One or two characters hide tooltip 1, paint Focused and keep input
                // locked to entry 1 until it is completed or cleared.
                if (DsnTextThreeCharacterEntry.Length == 0)
                {
                    AllTextEntryBoxStatus();
                }
                else
                {
                    TextEntryBoxActiveInActiveStatus(1);
                    IsDsnToolTip1Visible = false;
                    StateOfDsnTextEntry(1, BorderFocusColor.Focused);
                }
            }
            // Runs on every path, so the button tracks each edit.
            SubmitButtonEnableDisable();
        }
        #endregion

        #region Text Entry 2 TextChanged
        /// <summary>
        /// Same flow as entry 1 for the first digit group, using IsNumeric as the format check and
        /// looking for the next empty entry in the order 3, 4, 1.
        /// </summary>
        internal void This_DSN_Entry_2_TextChanged()
        {
            if (DsnTextThreeNumberEntry1.Length == 3)
            {
                if (IsNumeric(DsnTextThreeNumberEntry1))
                {
                    AllTextEntryBoxStatus();
                    if (string.IsNullOrEmpty(DsnTextThreeNumberEntry2))
                    {
                        SetDsnEntryUnFocusedStatus(2);
                        StateOfDsnToolTip(3);
                        FocusEntry3 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextOneCharacterEntry))
                    {
                        SetDsnEntryUnFocusedStatus(2);
                        StateOfDsnToolTip(4);
                        FocusEntry4 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextThreeCharacterEntry))
                    {
                        SetDsnEntryUnFocusedStatus(2);
                        StateOfDsnToolTip(1);
                        FocusEntry1 = true;
                    }
                }
                else
                {
                    IsDsnToolTip2Visible = true;
                    StateOfDsnTextEntry(2, BorderFocusColor.Error);
                    TextEntryBoxActiveInActiveStatus(2);
                }
            }
            else
            {
                if (DsnTextThreeNumberEntry1.Length == 0)
                {
                    AllTextEntryBoxStatus();
                }
                else
                {
                    TextEntryBoxActiveInActiveStatus(2);
                    IsDsnToolTip2Visible = false;
                    StateOfDsnTextEntry(2, BorderFocusColor.Focused);
                }
            }
            SubmitButtonEnableDisable();
        }
        #endregion

        #region Text Entry 3 TextChanged
        /// <summary>
        /// Second digit group; the next empty entry is looked for in the order 4, 1, 2.
        /// </summary>
        internal void This_DSN_Entry_3_TextChanged()
        {
            if (DsnTextThreeNumberEntry2.Length == 3)
            {
                if (IsNumeric(DsnTextThreeNumberEntry2))
                {
                    AllTextEntryBoxStatus();
                    if (string.IsNullOrEmpty(DsnTextOneCharacterEntry))
                    {
                        SetDsnEntryUnFocusedStatus(3);
                        StateOfDsnToolTip(4);
                        FocusEntry4 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextThreeCharacterEntry))
                    {
                        SetDsnEntryUnFocusedStatus(3);
                        StateOfDsnToolTip(1);
                        FocusEntry1 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextThreeNumberEntry1))
                    {
                        SetDsnEntryUnFocusedStatus(3);
                        StateOfDsnToolTip(2);
                        FocusEntry2 = true;
                    }
                }
                else
                {
                    IsDsnToolTip3Visible = true;
                    StateOfDsnTextEntry(3, BorderFocusColor.Error);
                    TextEntryBoxActiveInActiveStatus(3);
                }
            }
            else
            {
                if (DsnTextThreeNumberEntry2.Length == 0)
                {
                    AllTextEntryBoxStatus();
                }
                else
                {
                    // The tooltip, border and lock calls run in a different order than in entry 1,
                    // but they end in the same state: FocusEntry3 raised, the others cleared, and
                    // only entry 3 enabled.
                    IsDsnToolTip3Visible = false;
                    StateOfDsnTextEntry(3, BorderFocusColor.Focused);
                    TextEntryBoxActiveInActiveStatus(3);
                }
            }
            SubmitButtonEnableDisable();
        }
        #endregion

        #region Text Entry 4 TextChanged
        /// <summary>
        /// Single-letter part; the next empty entry is looked for in the order 1, 2, 3. Unlike the
        /// other entries, clearing this one also hides tooltip 4 and paints a Focused border, which
        /// clears the other entries' focus flags.
        /// </summary>
        internal void This_DSN_Entry_4_TextChanged()
        {
            if (DsnTextOneCharacterEntry.Length == 1)
            {
                if (CheckAlphabetFormat(DsnTextOneCharacterEntry))
                {
                    AllTextEntryBoxStatus();
                    if (string.IsNullOrEmpty(DsnTextThreeCharacterEntry))
                    {
                        SetDsnEntryUnFocusedStatus(4);
                        StateOfDsnToolTip(1);
                        FocusEntry1 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextThreeNumberEntry1))
                    {
                        SetDsnEntryUnFocusedStatus(4);
                        StateOfDsnToolTip(2);
                        FocusEntry2 = true;
                    }
                    else if (string.IsNullOrEmpty(DsnTextThreeNumberEntry2))
                    {
                        SetDsnEntryUnFocusedStatus(4);
                        StateOfDsnToolTip(3);
                        FocusEntry3 = true;
                    }
                }
                else
                {
                    IsDsnToolTip4Visible = true;
                    StateOfDsnTextEntry(4, BorderFocusColor.Error);
                    TextEntryBoxActiveInActiveStatus(4);
                }
            }
            else
            {
                if (DsnTextOneCharacterEntry.Length == 0)
                {
                    AllTextEntryBoxStatus();
                    IsDsnToolTip4Visible = false;
                    StateOfDsnTextEntry(4, BorderFocusColor.Focused);
                }
                else
                {
                    TextEntryBoxActiveInActiveStatus(4);
                    IsDsnToolTip4Visible = false;
                    StateOfDsnTextEntry(4, BorderFocusColor.Focused);
                }
            }
            SubmitButtonEnableDisable();
        }
        #endregion

        #region Go Back

        /// <summary>
        /// Copies the current parts into the static fields before leaving, so the next instance's
        /// constructor can restore them through DeviceSerialNumberPageLoad.
        /// </summary>
        public override void GoBack()
        {
            Dsn1 = DsnTextThreeCharacterEntry;
            Dsn2 = DsnTextThreeNumberEntry1;
            Dsn3 = DsnTextThreeNumberEntry2;
            Dsn4 = DsnTextOneCharacterEntry;
            base.GoBack();
        }
        #endregion

        #region NextButtonCommandExecute
        /// <summary>
        /// The serial number is written into the account setup request before navigating, so the
        /// request is filled when SignUpProgressViewModel takes over.
        /// </summary>
        public async Task NextButtonCommandExecute()
        {
            AddDeviceSerialNumber();
            await v_NavigationService.NavigateToAsync<SignUpProgressViewModel>(false);
        }
        #endregion

        #region Inline Tips
        /// <summary>
        /// For tips display status mangagement
        /// </summary>
        private void StateOfDsnToolTip(int format)
        {
            // A tooltip on any entry blocks this, so while one entry is in error, focusing another
            // entry leaves that entry's border unchanged.
            if ((!IsDsnToolTip1Visible) && (!IsDsnToolTip2Visible) && (!IsDsnToolTip3Visible) && (!IsDsnToolTip4Visible))
            {
                StateOfDsnTextEntry(format, BorderFocusColor.Focused);
            }
        }

        /// <summary>
        /// Resets the border of a valid entry or puts the focus back on an invalid one
        /// </summary>
        private void SetDsnEntryUnFocusedStatus(int entryNumber)
        {
            // Example: entry 2 holding "12" makes SetInlineErrorMessageDisplayStatus return false,
            // so FocusEntry2 is raised again and its border is left as it was; entry 2 holding
            // "123" without tooltip 2 gets the UnFocused border.
            if (SetInlineErrorMessageDisplayStatus(entryNumber))
            {
                StateOfDsnTextEntry(entryNumber, BorderFocusColor.UnFocused);
            }
            else
            {
                SetInlineErrorMessageStatus(entryNumber);
            }
        }

        /// <summary>
        /// To set border state for DSN Text
        /// </summary>
        private void StateOfDsnTextEntry(int entryNumber, BorderFocusColor borderError)
        {
            // Only a Focused state clears the other entries' focus flags first; Error and
            // UnFocused leave focus untouched. Entry numbers outside 1 to 4 change no border.
            if (borderError == BorderFocusColor.Focused)
            {
                FocusOnEntryField(entryNumber);
            }
            switch (entryNumber)
            {
                case 1:
                    Frame1BorderColor = borderError;
                    break;
                case 2:
                    Frame2BorderColor = borderError;
                    break;
                case 3:
                    Frame3BorderColor = borderError;
                    break;
                case 4:
                    Frame4BorderColor = borderError;
                    break;
            }
        }

        /// <summary>
        /// Used to clear focus on the other Entry fields
        /// </summary>
        private void FocusOnEntryField(int entryNumber)
        {
            // Only the other three flags are cleared; the caller raises the chosen entry's own
            // flag when it needs to.
            switch (entryNumber)
            {
                case 1:
                    FocusEntry2 = false;
                    FocusEntry3 = false;
                    FocusEntry4 = false;
                    break;
                case 2:
                    FocusEntry1 = false;
                    FocusEntry3 = false;
                    FocusEntry4 = false;
                    break;
                case 3:
                    FocusEntry1 = false;
                    FocusEntry2 = false;
                    FocusEntry4 = false;
                    break;
                case 4:
                    FocusEntry1 = false;
                    FocusEntry2 = false;
                    FocusEntry3 = false;
                    break;
            }
        }

        /// <summary>
        /// Requests focus on the given entry without clearing the others; numbers outside 1 to 4 do
        /// nothing.
        /// </summary>
        internal void SetInlineErrorMessageStatus(int entryNumber)
        {
            switch (entryNumber)
            {
                case 1:
                    FocusEntry1 = true;
                    break;
                case 2:
                    FocusEntry2 = true;
                    break;
                case 3:
                    FocusEntry3 = true;
                    break;
                case 4:
                    FocusEntry4 = true;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Decides whether an entry may give up focus with a neutral border. An empty part or a
        /// complete part without its tooltip gives true; a partial part, or a complete part with
        /// its tooltip shown, gives false; any other entry number gives true. Example: entry 4
        /// holding "7" with tooltip 4 shown gives false.
        /// </summary>
        private bool SetInlineErrorMessageDisplayStatus(int entryNumber)
        {
            switch (entryNumber)
            {
                case 1:
                    if (DsnTextThreeCharacterEntry == string.Empty)
                    {
                        return true;
                    }
                    else
                    {
                        if (DsnTextThreeCharacterEntry.Length == 3)
                        {
                            return (!IsDsnToolTip1Visible);
                        }
                        else
                        {
                            return false;
                        }
                    }
                case 2:
                    if (DsnTextThreeNumberEntry1 == string.Empty)
                    {
                        return true;
                    }
                    else
                    {
                        if (DsnTextThreeNumberEntry1.Length == 3)
                        {
                            return (!IsDsnToolTip2Visible);
                        }
                        else
                        {
                            return false;
                        }
                    }

                case 3:
                    if (DsnTextThreeNumberEntry2 == string.Empty)
                    {
                        return true;
                    }
                    if (DsnTextThreeNumberEntry2.Length == 3)
                    {
                        return (!IsDsnToolTip3Visible);
                    }
                    else
                    {
                        return false;
                    }
                case 4:
                    if (DsnTextOneCharacterEntry == string.Empty)
                    {
                        return true;
                    }
                    else
                    {
                        if (DsnTextOneCharacterEntry.Length == 1)
                        {
                            return (!IsDsnToolTip4Visible);
                        }
                        else
                        {
                            return false;
                        }
                    }
                default:
                    return true;
            }
        }

        /// <summary>
        /// Function for setting Entry controls' enabled and focus status 
        /// </summary>
        private void TextEntryBoxActiveInActiveStatus(int entryNumber)
        {
            // Locks input to one entry: it is enabled and focused, and the other three are
            // disabled and lose focus. The chosen flag is raised before FocusOnEntryField, which
            // leaves that flag alone.
            switch (entryNumber)
            {
                case 1:
                    IsEnabledTextEntry1 = true;
                    IsEnabledTextEntry2 = false;
                    IsEnabledTextEntry3 = false;
                    IsEnabledTextEntry4 = false;
                    FocusEntry1 = true;
                    FocusOnEntryField(entryNumber);
                    break;
                case 2:
                    IsEnabledTextEntry1 = false;
                    IsEnabledTextEntry2 = true;
                    IsEnabledTextEntry3 = false;
                    IsEnabledTextEntry4 = false;
                    FocusEntry2 = true;
                    FocusOnEntryField(entryNumber);
                    break;
                case 3:
                    IsEnabledTextEntry1 = false;
                    IsEnabledTextEntry2 = false;
                    IsEnabledTextEntry3 = true;
                    IsEnabledTextEntry4 = false;
                    FocusEntry3 = true;
                    FocusOnEntryField(entryNumber);
                    break;
                case 4:
                    IsEnabledTextEntry1 = false;
                    IsEnabledTextEntry2 = false;
                    IsEnabledTextEntry3 = false;
                    IsEnabledTextEntry4 = true;
                    FocusEntry4 = true;
                    FocusOnEntryField(entryNumber);
                    break;
            }
        }

        private void AllTextEntryBoxStatus()
        {
            // Enables all four entries without changing focus flags, borders or tooltips.
            IsEnabledTextEntry1 = true;
            IsEnabledTextEntry2 = true;
            IsEnabledTextEntry3 = true;
            IsEnabledTextEntry4 = true;
        }
        #endregion Inline Tips

        #region This_SeeExampleMoreImage_Tapped
        void This_SeeExampleMoreImage_Tapped(int m)
        {
            // Only 1 opens the example view; every other value restores the prompt label.
            switch (m)
            {
                case 1:
                    IsSeeExamplesLabelVisible = false;
                    IsSeeExamplesVisible = true;
                    IsCloseVisible = true;
                    break;
                default:
                    IsSeeExamplesLabelVisible = true;
                    IsSeeExamplesVisible = false;
                    IsCloseVisible = false;
                    break;
            }
        }
        #endregion This_SeeExampleMoreImage_Tapped

        #region Entry validation
        private bool AllEntryValidation()
        {
            // Checks the exact lengths 3, 3, 1 and 3 and nothing else; format errors are covered
            // by the tooltip check in SubmitButtonEnableDisable.
            if (DsnTextThreeNumberEntry1.Length == 3 && DsnTextThreeNumberEntry2.Length == 3 && DsnTextOneCharacterEntry.Length == 1 && DsnTextThreeCharacterEntry.Length == 3)
            {
                return true;
            }
            return false;
        }

        private bool AllEntryFieldStringValidation()
        {
            // True only when none of the four parts is null or empty.
            if (!string.IsNullOrEmpty(DsnTextThreeCharacterEntry) && !string.IsNullOrEmpty(DsnTextOneCharacterEntry) && !string.IsNullOrEmpty(DsnTextThreeNumberEntry1) && !string.IsNullOrEmpty(DsnTextThreeNumberEntry2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// To check dsn toolTip 
        /// </summary>
        public bool CheckForToolTipVisibility()
        {
            // True only when no tooltip is visible, which means no complete part is currently
            // flagged as having the wrong format.
            if (IsDsnToolTip1Visible || IsDsnToolTip2Visible || IsDsnToolTip3Visible || IsDsnToolTip4Visible)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Enabling / Disabling submit button 
        /// </summary>
        private void SubmitButtonEnableDisable()
        {
            // The button is enabled only when all parts are non-empty, no tooltip is shown, and
            // each part has its exact length. Example: "ABC", "123", "456", "D" enables it, while
            // "ABC", "12", "456", "D" disables it at the length check.
            if (AllEntryFieldStringValidation() && CheckForToolTipVisibility())
            {
                if (AllEntryValidation())
                {
                    IsSubmitButtonEnable = true;
                }
                else
                {
                    IsSubmitButtonEnable = false;
                }
            }
            else
            {
                IsSubmitButtonEnable = false;
            }
        }
        #endregion Entry validation
        private void AddDeviceSerialNumber()
        {
            // Slot order follows the entry order of the printed serial number.
            _deviceSerialNumber[0] = DsnTextThreeCharacterEntry;
            _deviceSerialNumber[1] = DsnTextThreeNumberEntry1;
            _deviceSerialNumber[2] = DsnTextThreeNumberEntry2;
            _deviceSerialNumber[3] = DsnTextOneCharacterEntry;
            v_PellaRelUser.AccountSetupRequest.DSNTextArray = _deviceSerialNumber;
            // The parts are joined with no separator, so "ABC", "123", "456", "D" becomes
            // "ABC123456D".
            v_PellaRelUser.AccountSetupRequest.DeviceSerialNumber = string.Concat(_deviceSerialNumber);
            // The @ in the message template is Serilog's destructuring operator for the logged
            // value.
            logger.Information("DeviceSerialNumberViewModel AddDeviceSerialNumber() {@v_PellaRelUser.AccountSetupRequest.DeviceSerialNumber}", v_PellaRelUser.AccountSetupRequest.DeviceSerialNumber);
        }

        /// <summary>
        /// To check numeric validation
        /// </summary>
        public bool IsNumeric(string v_DsnText)
        {
            // Any string int.TryParse accepts counts as numeric: "042" passes and "4a2" fails. The
            // parsed number itself is discarded.
            return int.TryParse(v_DsnText, out _);
        }

        public DeviceSerialNumberViewModel()
        {
            // The backing fields are set directly, so these initial empty values raise no change
            // notifications.
            _dsnTextThreeCharacterEntry = string.Empty;
            _dsnTextThreeNumberEntry1 = string.Empty;
            _dsnTextThreeNumberEntry2 = string.Empty;
            _dsnTextOneCharacterEntry = string.Empty;
            // Four slots, one per part.
            _deviceSerialNumber = new string[4];
            IsSeeExamplesVisible = false;
            IsSeeExamplesLabelVisible = true;
            IsSubmitButtonEnable = false;
            IsEnabledTextEntry1 = true;
            IsEnabledTextEntry2 = true;
            IsEnabledTextEntry3 = true;
            IsEnabledTextEntry4 = true;
            // Saved parts are restored and revalidated before the submit state is computed, so a
            // restored complete and valid serial number enables the button at once.
            DeviceSerialNumberPageLoad();
            SubmitButtonEnableDisable();
        }

        public override void OnPageAppearing(object sender, EventArgs e)
        {
            // Opens a timing action named for this page; it stays open until OnPageDisappearing
            // calls LeaveAction.
            _performanceTimer = ApplicationContainer.Resolve<IPrisatix>().EnterAction("Device Serial Number Page");
            base.OnPageAppearing(sender, e);
        }

        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            // The action is closed after the base handling; this depends on OnPageAppearing having
            // run first to set _performanceTimer.
            _performanceTimer.LeaveAction();
        }

        #region DeviceSerialNumberPageLoad
        /// <summary>
        /// The helpers run in entry order, and each one that finds a partial or invalid part locks
        /// input to its own entry, so the last such entry ends up as the only enabled one. Example:
        /// saved "AB" in part 1 and "4" in part 3 leave only entry 3 enabled and focused.
        /// </summary>
        internal void DeviceSerialNumberPageLoad()
        {
            DsnTextThreeCharacterEntryToolTipPop();
            DsnTextThreeNumberEntry1ToolTipPop();
            DsnTextThreeNumberEntry2ToolTipPop();
            DsnTextOneCharacterEntryToolTipPop();
        }
        /// <summary>
        /// Restores the first entry from the saved value and validates it.
        /// </summary>
        void DsnTextThreeCharacterEntryToolTipPop()
        {
            // Only a non-empty saved value replaces the entry text; otherwise the current text is
            // kept.
            if (!string.IsNullOrEmpty(Dsn1))
            {
                DsnTextThreeCharacterEntry = Dsn1;
            }
            // A complete value that is not all letters gets tooltip 1, a lock and an Error border.
            // A complete valid value changes nothing. A partial value gets a Focused border and a
            // lock.
            if (DsnTextThreeCharacterEntry.Length == 3)
            {
                if (!CheckAlphabetFormat(DsnTextThreeCharacterEntry))
                {
                    IsDsnToolTip1Visible = true;
                    TextEntryBoxActiveInActiveStatus(1);
                    StateOfDsnTextEntry(1, BorderFocusColor.Error);
                }

            }
            else
            {
                if (DsnTextThreeCharacterEntry.Length < 3 && DsnTextThreeCharacterEntry.Length > 0)
                {
                    StateOfDsnTextEntry(1, BorderFocusColor.Focused);
                    TextEntryBoxActiveInActiveStatus(1);
                }
            }
        }

        void DsnTextThreeNumberEntry1ToolTipPop()
        {
            if (!string.IsNullOrEmpty(Dsn2))
            {
                DsnTextThreeNumberEntry1 = Dsn2;
            }
            // These are two separate checks rather than an else chain, but a value cannot be three
            // characters long and also shorter, so at most one of them applies.
            if ((DsnTextThreeNumberEntry1.Length == 3) && (!IsNumeric(DsnTextThreeNumberEntry1)))
            {
                IsDsnToolTip2Visible = true;
                TextEntryBoxActiveInActiveStatus(2);
                StateOfDsnTextEntry(2, BorderFocusColor.Error);
            }
            if (DsnTextThreeNumberEntry1.Length < 3 && DsnTextThreeNumberEntry1.Length > 0)
            {
                StateOfDsnTextEntry(2, BorderFocusColor.Focused);
                TextEntryBoxActiveInActiveStatus(2);
            }

        }
        void DsnTextThreeNumberEntry2ToolTipPop()
        {
            if (!string.IsNullOrEmpty(Dsn3))
            {
                DsnTextThreeNumberEntry2 = Dsn3;
            }
            // Same handling as the first part, with IsNumeric as the format check.
            if (DsnTextThreeNumberEntry2.Length == 3)
            {
                if (!IsNumeric(DsnTextThreeNumberEntry2))
                {
                    IsDsnToolTip3Visible = true;
                    TextEntryBoxActiveInActiveStatus(3);
                    StateOfDsnTextEntry(3, BorderFocusColor.Error);
                }

            }
            else
            {
                if (DsnTextThreeNumberEntry2.Length < 3 && DsnTextThreeNumberEntry2.Length > 0)
                {
                    StateOfDsnTextEntry(3, BorderFocusColor.Focused);
                    TextEntryBoxActiveInActiveStatus(3);
                }
            }
        }

        void DsnTextOneCharacterEntryToolTipPop()
        {
            if (!string.IsNullOrEmpty(Dsn4))
            {
                DsnTextOneCharacterEntry = Dsn4;
            }
            // Only the format error is handled for this one-character part; an empty value or a
            // single letter leaves the entry untouched.
            if ((DsnTextOneCharacterEntry.Length == 1) && (!CheckAlphabetFormat(DsnTextOneCharacterEntry)))
            {
                IsDsnToolTip4Visible = true;
                TextEntryBoxActiveInActiveStatus(4);
                StateOfDsnTextEntry(4, BorderFocusColor.Error);
            }
        }
        #endregion DeviceSerialNumberPageLoad

        #region Regex format validation
        /// <summary>
        /// For regular expression format checking
        /// </summary>
        public bool CheckAlphabetFormat(string dsn)
        {
            // Matches one or more ASCII letters of either case and nothing else, so "ABC" passes,
            // while "AB1" and an empty string fail; each match has a 30-second timeout.
            Regex RegexObj = new Regex(@"^[a-zA-Z]+$", RegexOptions.None, TimeSpan.FromSeconds(30));
            if (!RegexObj.Match(dsn).Success)
            {
                return false;
            }
            return true;
        }
        #endregion Regex format validation

        /// <summary>
        /// Overridden implementation of HandleAppPlatformEvent method to handle platform events.
        /// </summary>
        /// <param name="platformEvent">The received platform event</param>
        public override void HandleAppPlatformEvent(PlatformEvents platformEvent)
        {
            // Logout clears every entry, tooltip, focus flag, border and the saved static parts.
            if (platformEvent == PlatformEvents.LogOutFlow)
            {
                ResetEntryBox();
            }
            else if (platformEvent == PlatformEvents.LocaleChanged)
            {
                // The status check is not awaited, so the callback can run after this method and
                // the base handler return. Only the first result is inspected; anything other than
                // success empties the saved parts and reinitializes navigation at
                // SignUpSignInViewModel.
                _ = this.GetPlatformStatusCheckAsync(platformResults =>
                {
                    if (platformResults[0] != PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS)
                    {
                        //If platform checks fail, return to the sign-in page.
                        Dsn1 = string.Empty;
                        Dsn2 = string.Empty;
                        Dsn3 = string.Empty;
                        Dsn4 = string.Empty;
                        v_NavigationService.ReInitializeAsync<SignUpSignInViewModel>();
                    }
                }).ConfigureAwait(false);
            }
            // The base handler runs for every event, including the two handled above.
            base.HandleAppPlatformEvent(platformEvent);
        }

        /// <summary>
        /// Resets entries, tooltips and focus flags, paints all four borders UnFocused without
        /// moving focus, and empties the static copies, so a later instance starts blank.
        /// </summary>
        void ResetEntryBox()
        {
            DsnTextThreeCharacterEntry = string.Empty;
            DsnTextThreeNumberEntry1 = string.Empty;
            DsnTextThreeNumberEntry2 = string.Empty;
            DsnTextOneCharacterEntry = string.Empty;
            IsDsnToolTip1Visible = false;
            IsDsnToolTip2Visible = false;
            IsDsnToolTip3Visible = false;
            IsDsnToolTip4Visible = false;
            FocusEntry1 = false;
            FocusEntry2 = false;
            FocusEntry3 = false;
            FocusEntry4 = false;
            StateOfDsnTextEntry(1, BorderFocusColor.UnFocused);
            StateOfDsnTextEntry(2, BorderFocusColor.UnFocused);
            StateOfDsnTextEntry(3, BorderFocusColor.UnFocused);
            StateOfDsnTextEntry(4, BorderFocusColor.UnFocused);
            Dsn1 = string.Empty;
            Dsn2 = string.Empty;
            Dsn3 = string.Empty;
            Dsn4 = string.Empty;
        }
    }
}
