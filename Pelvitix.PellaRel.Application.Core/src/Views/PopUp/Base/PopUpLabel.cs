/*
 * Holds one pop-up label whose text, automation id and display flags are fixed by the constructor
 * and only readable afterwards.
 */
using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Base
{
    public class PopUpLabel
    {
        public string LabelText { get; private set; }

        public string LabelAutomationId { get; private set; }

        public bool IsLabelBindable { get; private set; }

        public bool IsAutomationIdBindable { get; private set; }

        public string IsLableBindedCommand { get; private set; }

        public bool IsBulletPoint { get; private set; }

        /// <summary>
        /// Defaults to TextType.Text when the caller passes none.
        /// </summary>
        public TextType TextType { get; private set; }

        /// <summary>
        /// Title and Text name the label for automation; PlatformSpecificIdentifier is the text an
        /// Android phone shows instead of labelText.
        /// </summary>
        public PopUpLabel(string labelText, bool labelBindable = false, string labelAutomationId = null, string labelCommand = null, TextType textType = TextType.Text, bool automationIdBindable = false, bool isBulletPoint = false, int httpErrorCode = 0, string Title = null, string Text = null, string PlatformSpecificIdentifier = null)
        {
            // The Android substitution applies only when PlatformSpecificIdentifier is non-null,
            // and Localize runs before any error code is appended, so the number is never
            // localized.
            LabelText = (PlatformSpecificIdentifier != null && DeviceInfo.Platform == DevicePlatform.Android ? PlatformSpecificIdentifier : labelText).Localize();
            // An explicit labelAutomationId wins, then Title, then Text, and if all are null the
            // id stays null.
            labelAutomationId ??= Title ?? Text;
            // Zero means no code, and no separator is added: localized "Error " with 404 gives
            // "Error 404".
            if (httpErrorCode != 0)
            {
                LabelText += httpErrorCode.ToString();
            }
            LabelAutomationId = labelAutomationId;
            IsLabelBindable = labelBindable;
            IsLableBindedCommand = labelCommand;
            TextType = textType;
            IsAutomationIdBindable = automationIdBindable;
            IsBulletPoint = isBulletPoint;
        }
    }
}
