/*
 * Resolves platform implementations through MAUI's built-in DependencyService, behind the
 * IDependencyService interface so callers can substitute it.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;


namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public class DependencyService:IDependencyService
    {
        public T Get<T>() where T:class
        {
            // GlobalInstance makes every call for the same T return one shared registered
            // instance.
            return Microsoft.Maui.Controls.DependencyService.Get<T>(DependencyFetchTarget.GlobalInstance);
        }
    }
}
