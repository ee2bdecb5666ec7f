using Pelvitix.PellaRel.Application.Core.Localization;
using Microsoft.Maui;
namespace Pelvitix.PellaRel.Application.Core.Views.PopUp.Base
{
    /// <summary>
    /// Immutable after construction; all values are fixed by the constructor.
    /// </summary>
    public class PopUpLabel
    {
        public string LabelText { get; private set; }

        public string LabelAutomationId { get; private set; }

        public bool IsLabelBindable { get; private set; }

        public bool IsAutomationIdBindable { get; private set; }

        public string IsLableBindedCommand { get; private set; }

        public bool IsBulletPoint { get; private set; }

        public TextType TextType { get; private set; }

        public PopUpLabel(string labelText, bool labelBindable = false, string labelAutomationId = null, string labelCommand = null, TextType textType = TextType.Text, bool automationIdBindable = false, bool isBulletPoint = false, int errorCode = 0)
        {
            // Text is localized before the error code is appended, so the code digits are never
            // passed through localization and stay as raw numbers after the translated text.
            LabelText = labelText.Localize();
            // Zero means no error code, so a genuine code of 0 can never be shown.
            if (errorCode != 0)
            {
                LabelText += errorCode.ToString();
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
