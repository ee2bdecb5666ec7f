/*
 * Three border focus states; UnFocused, value 0, is the default.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public enum BorderFocusColor
{
    UnFocused,
    Focused,
    Error
}
