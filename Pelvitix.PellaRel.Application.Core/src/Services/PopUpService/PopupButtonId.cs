/*
 * Buttons reported to pop-up callbacks; PopupButton1 is value 0.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

public enum PopupButtonId
{
    PopupButton1, PopupButton2, PopupButtonSetting, Yes, No, Ok,
}
