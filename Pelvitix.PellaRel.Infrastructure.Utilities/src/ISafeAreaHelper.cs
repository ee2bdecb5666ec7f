/*
 * Platform contract that returns the screen's safe-area insets as a MAUI Thickness.
 */
using Microsoft.Maui;


namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface ISafeAreaHelper
    {
        Thickness GetSafeArea();
    }
}
