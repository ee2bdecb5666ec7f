namespace Pelvitix.PellaRel.Application.Core.Controls;

/// <summary>
/// An image that the app's views name for automation and accessibility.
/// </summary>
public class AutomationImage : Image
{
}
