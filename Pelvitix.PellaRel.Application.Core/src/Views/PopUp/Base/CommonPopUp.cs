using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Localization;

namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Base
{
    /// <summary>
    /// Immutable description of one dialog layout. Instances come only from the static factories,
    /// because every constructor is private. A property the chosen layout does not use stays null,
    /// and IsMultipleDescriptionLabel stays false. Renderers therefore have to treat every part as
    /// optional and null-check it rather than assume a fixed shape.
    /// </summary>
    public class CommonPopUp
    {
        #region Properties
        /// <summary>
        /// Get the Popup Image
        /// </summary>
        public PopUpImage PopupIconImage { get; private set; }
        /// <summary>
        /// Help icon, set only by the layouts whose factories take a helpImage. It is paired with
        /// PopUpLabelHelp, and both are assigned together in every constructor that sets either.
        /// </summary>
        public PopUpImage PopUpImageHelp { get; private set; }
        /// <summary>
        /// Get the Popup Title Label
        /// </summary>
        public PopUpLabel PopUpLabelTitle { get; private set; }
        /// <summary>
        /// Get the PopUp Multiple flag
        /// </summary>
        public bool IsMultipleDescriptionLabel { get; private set; }
        /// <summary>
        /// Get the Popup Description Label
        /// </summary>
        public PopUpLabel PopUpLabelDescription { get; private set; }
        /// <summary>
        /// Get the Popup Multiple Description Labels
        /// </summary>
        public List<PopUpLabel> PopUpLabelDescriptionList { get; private set; }
        /// <summary>
        /// Get the Popup Help Label
        /// </summary>
        public PopUpLabel PopUpLabelHelp { get; private set; }
        /// <summary>
        /// Get the Popup Primary Button
        /// </summary>
        public PopUpButton PopUpPrimaryButton { get; private set; }
        /// <summary>
        /// Get the Popup Secondary Button
        /// </summary>
        public PopUpButton PopUpSecondaryButton { get; private set; }

        // The Error Code
        public PopUpLabel ErrorCode { get; private set; }


        #endregion

        #region Methods

        #region Get Methods
        /// <summary>
        /// Creates a CommonPopUp instance for single button popup with label which has description
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetSingleButtonPopupWithDescription(PopUpImage iconImage,
                                                                        PopUpLabel titleLabel,
                                                                        PopUpLabel descriptionLabel,
                                                                        PopUpButton primaryButton,
                                                                        PopUpLabel errorCode = null)
        {
            // The errorCode argument is optional, so existing callers without an error code still
            // compile and get a null ErrorCode.
            return new CommonPopUp(iconImage, titleLabel, descriptionLabel, primaryButton, errorCode);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for single button popup
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="primaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetSingleButtonPopup(PopUpImage iconImage,
                                                        PopUpLabel titleLabel,
                                                        PopUpButton primaryButton)
        {
            // Only the icon, title and primary button are set. The description, help parts and
            // secondary button stay null.
            return new CommonPopUp(iconImage, titleLabel, primaryButton);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for single button popup with label which has help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="primaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetSingleButtonPopupWithHelp(PopUpImage helpImage,
                                                                    PopUpLabel helpLabel,
                                                                    PopUpImage iconImage,
                                                                    PopUpLabel titleLabel,
                                                                    PopUpButton primaryButton)
        {
            // The help image and help label come before the icon and title here, unlike the plain
            // layouts. Swapping the two PopUpImage arguments still compiles, but shows the help
            // icon as the main icon.
            return new CommonPopUp(helpImage, helpLabel, iconImage, titleLabel, primaryButton);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for single button popup with label which has description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetSingleButtonPopupWithDescriptionAndHelp(PopUpImage helpImage,
                                                                              PopUpLabel helpLabel,
                                                                              PopUpImage iconImage,
                                                                              PopUpLabel titleLabel,
                                                                              PopUpLabel descriptionLabel,
                                                                              PopUpButton primaryButton,
                                                                              PopUpLabel errorCode = null)
        {
            return new CommonPopUp(helpImage, helpLabel, iconImage, titleLabel, descriptionLabel, primaryButton, errorCode);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for single button popup with label which has multiple description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptions"></param>
        /// <param name="primaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetSingleButtonPopupWithMultipleDescriptionAndHelp(PopUpImage helpImage,
                                                                                      PopUpLabel helpLabel,
                                                                                      PopUpImage iconImage,
                                                                                      PopUpLabel titleLabel,
                                                                                      List<PopUpLabel> descriptions,
                                                                                      PopUpButton primaryButton)
        {
            // The descriptions list is passed on unchanged, so the popup shares it with the
            // caller.
            return new CommonPopUp(helpImage, helpLabel, iconImage, titleLabel, descriptions, primaryButton);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for two button popup with label which has description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetTwoButtonPopupWithDescriptionAndHelp(PopUpImage helpImage,
                                                                           PopUpLabel helpLabel,
                                                                           PopUpImage iconImage,
                                                                           PopUpLabel titleLabel,
                                                                           PopUpLabel descriptionLabel,
                                                                           PopUpButton primaryButton,
                                                                           PopUpButton secondaryButton,
                                                                           PopUpLabel errorCode = null)
        {
            return new CommonPopUp(helpImage, helpLabel, iconImage, titleLabel, descriptionLabel, primaryButton, secondaryButton, errorCode);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for two button popup with label which has multiple description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptions"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetTwoButtonPopupWithMultipleDescriptionAndHelp(PopUpImage helpImage,
                                                                                   PopUpLabel helpLabel,
                                                                                   PopUpImage iconImage,
                                                                                   PopUpLabel titleLabel,
                                                                                   List<PopUpLabel> descriptions,
                                                                                   PopUpButton primaryButton,
                                                                                   PopUpButton secondaryButton)
        {
            return new CommonPopUp(helpImage, helpLabel, iconImage, titleLabel, descriptions, primaryButton, secondaryButton);
        }

        /// <summary>
        /// Creates a CommonPopUp instance for popup with label which has description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <returns></returns>
        public static CommonPopUp GetNoButtonPopupWithDescriptionAndHelp(PopUpImage helpImage,
                                                                          PopUpLabel helpLabel,
                                                                          PopUpImage iconImage,
                                                                          PopUpLabel titleLabel,
                                                                          PopUpLabel descriptionLabel)
        {
            // This layout has no buttons, so both PopUpPrimaryButton and PopUpSecondaryButton stay
            // null.
            return new CommonPopUp(helpImage, helpLabel, iconImage, titleLabel, descriptionLabel);
        }

        /// <summary>
        /// Creates a CommonPopUp instance two button popup with description
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetTwoButtonPopupWithDescription(PopUpImage iconImage,
                                                                    PopUpLabel titleLabel,
                                                                    PopUpLabel descriptionLabel,
                                                                    PopUpButton primaryButton,
                                                                    PopUpButton secondaryButton)
        {
            // Two buttons without help, so PopUpImageHelp and PopUpLabelHelp stay null.
            return new CommonPopUp(iconImage, titleLabel, descriptionLabel, primaryButton, secondaryButton);
        }

        /// <summary>
        /// Creates a CommonPopUp instance two button popup
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        /// <returns></returns>
        public static CommonPopUp GetTwoButtonPopup(PopUpImage iconImage,
                                                    PopUpLabel titleLabel,
                                                    PopUpButton primaryButton,
                                                    PopUpButton secondaryButton)
        {
            // Only the icon, title and both buttons are set. Every label besides the title stays
            // null.
            return new CommonPopUp(iconImage, titleLabel, primaryButton, secondaryButton);
        }



        #endregion

        #region Private Constructors
        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for single button popup with label which has description
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        private CommonPopUp(PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpLabel descriptionLabel,
                                    PopUpButton primaryButton,
                                    PopUpLabel errorCode = null)
        {
            // Only the icon, title, description, primary button and optional error code are set.
            // The help parts, secondary button and description list stay null.
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpLabelDescription = descriptionLabel;
            PopUpPrimaryButton = primaryButton;
            // ErrorCode is set only by the three layouts that take an optional errorCode: single
            // button with description, single button with description and help, and two buttons
            // with description and help. In every other layout it stays null.
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for single button popup
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="primaryButton"></param>
        private CommonPopUp(PopUpImage iconImage,
                                     PopUpLabel titleLabel,
                                     PopUpButton primaryButton)
        {
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpPrimaryButton = primaryButton;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for single button popup with label which has help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="primaryButton"></param>
        private CommonPopUp(PopUpImage helpImage,
                                    PopUpLabel helpLabel,
                                    PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpButton primaryButton)
        {
            // Help parts, icon, title and a single button. There is no description of either kind,
            // so the flag stays false.
            PopUpImageHelp = helpImage;
            PopUpLabelHelp = helpLabel;
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpPrimaryButton = primaryButton;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for single button popup with label which has description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        private CommonPopUp(PopUpImage helpImage,
                                    PopUpLabel helpLabel,
                                    PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpLabel descriptionLabel,
                                    PopUpButton primaryButton,
                                    PopUpLabel errorCode = null)
        {
            // Like the single-button help layout, plus one description and the optional error
            // code.
            PopUpImageHelp = helpImage;
            PopUpLabelHelp = helpLabel;
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpLabelDescription = descriptionLabel;
            PopUpPrimaryButton = primaryButton;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for single button popup with label which has multiple description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptions"></param>
        /// <param name="primaryButton"></param>
        private CommonPopUp(PopUpImage helpImage,
                                    PopUpLabel helpLabel,
                                    PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    List<PopUpLabel> descriptions,
                                    PopUpButton primaryButton)
        {
            PopUpImageHelp = helpImage;
            PopUpLabelHelp = helpLabel;
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            // The caller's list is stored by reference, not copied. Adding or removing labels on
            // it after construction changes what this popup holds. A null or empty list still sets
            // the multiple-description flag.
            PopUpLabelDescriptionList = descriptions;
            // This flag is set only by the two constructors that take a list of descriptions.
            // Readers should branch on it to pick PopUpLabelDescriptionList over
            // PopUpLabelDescription, since in these layouts the single description is always null.
            IsMultipleDescriptionLabel = true;
            PopUpPrimaryButton = primaryButton;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for two button popup with label which has description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        private CommonPopUp(PopUpImage helpImage,
                                    PopUpLabel helpLabel,
                                    PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpLabel descriptionLabel,
                                    PopUpButton primaryButton,
                                    PopUpButton secondaryButton,
                                    PopUpLabel errorCode = null)
        {
            // The fullest single-description layout: help, both buttons and the optional error
            // code.
            PopUpImageHelp = helpImage;
            PopUpLabelHelp = helpLabel;
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpLabelDescription = descriptionLabel;
            PopUpPrimaryButton = primaryButton;
            PopUpSecondaryButton = secondaryButton;
            ErrorCode = errorCode;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for two button popup with label which has multiple description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptions"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        private CommonPopUp(PopUpImage helpImage,
                                    PopUpLabel helpLabel,
                                    PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    List<PopUpLabel> descriptions,
                                    PopUpButton primaryButton,
                                    PopUpButton secondaryButton)
        {
            PopUpImageHelp = helpImage;
            PopUpLabelHelp = helpLabel;
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            // Same rule as the single-button multiple-description layout. The flag goes true
            // together with the list, and PopUpLabelDescription is left null.
            IsMultipleDescriptionLabel = true;
            PopUpLabelDescriptionList = descriptions;
            PopUpPrimaryButton = primaryButton;
            PopUpSecondaryButton = secondaryButton;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance for popup with label which has description and help
        /// </summary>
        /// <param name="helpImage"></param>
        /// <param name="helpLabel"></param>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        private CommonPopUp(PopUpImage helpImage,
                                    PopUpLabel helpLabel,
                                    PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpLabel descriptionLabel)
        {
            // Help and description only. No button and no error code are set.
            PopUpImageHelp = helpImage;
            PopUpLabelHelp = helpLabel;
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpLabelDescription = descriptionLabel;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance two button popup with description
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="descriptionLabel"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        private CommonPopUp(PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpLabel descriptionLabel,
                                    PopUpButton primaryButton,
                                    PopUpButton secondaryButton)
        {
            // Two buttons and one description. There is no help and no error code.
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpLabelDescription = descriptionLabel;
            PopUpPrimaryButton = primaryButton;
            PopUpSecondaryButton = secondaryButton;
        }

        /// <summary>
        /// Private Constructor for creating CommonPopUp instance two button popup
        /// </summary>
        /// <param name="iconImage"></param>
        /// <param name="titleLabel"></param>
        /// <param name="primaryButton"></param>
        /// <param name="secondaryButton"></param>
        private CommonPopUp(PopUpImage iconImage,
                                    PopUpLabel titleLabel,
                                    PopUpButton primaryButton,
                                    PopUpButton secondaryButton)
        {
            // Minimal two-button layout.
            PopupIconImage = iconImage;
            PopUpLabelTitle = titleLabel;
            PopUpPrimaryButton = primaryButton;
            PopUpSecondaryButton = secondaryButton;
        }
        #endregion

        #endregion
    }

    /// <summary>
    /// One dialog button. All values are fixed at construction, since the setters are private.
    /// </summary>
    public class PopUpButton
    {
        #region Properties
        /// <summary>
        /// The Button Text
        /// </summary>
        public string ButtonText { get; private set; }
        /// <summary>
        /// The Button automation tag
        /// </summary>
        public string ButtonAutomationId { get; private set; }
        /// <summary>
        /// The Button Binded Command
        /// </summary>
        public string ButtonBindedCommand { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Arguments are not validated. Null values are stored or passed to Localize as given.
        /// </summary>
        public PopUpButton(string buttonText, string buttonAutomationId, string buttonCommand = null)
        {
            // The text is localized once, here, and the result is stored. Callers pass the value
            // Localize expects, not text that is already translated. Changing the app language
            // afterwards does not update a button that already exists, so build buttons when the
            // dialog is about to be shown.
            ButtonText = TranslateExtensionForViewModel.Localize(buttonText);
            // This is passed through untranslated so that UI tests can find the button by a stable
            // identifier whatever the language.
            ButtonAutomationId = buttonAutomationId;
            // This is the name of a command, kept as a plain string. It is resolved elsewhere, so
            // a misspelled name is not caught at compile time.
            ButtonBindedCommand = buttonCommand;
        }
        #endregion
    }

    /// <summary>
    /// Image reference for the dialog icon or help icon. Unlike button text, nothing here is
    /// localized.
    /// </summary>
    public class PopUpImage
    {
        #region Properties

        public string ImageSource { get; private set; }
        public string ImageAutomationId { get; private set; }

        #endregion

        #region Methods
        /// <summary>
        /// Arguments are stored as given, with no checks.
        /// </summary>
        public PopUpImage(string imageSource, string imageAutomationId = null)
        {
            // The source is stored exactly as given. Whether it names a file, resource or URI is
            // left to whatever renders the popup.
            ImageSource = imageSource;
            // Kept untranslated for the same reason as the button automation identifier: tests
            // locate the image by this value.
            ImageAutomationId = imageAutomationId;
        }
        #endregion
    }
}
