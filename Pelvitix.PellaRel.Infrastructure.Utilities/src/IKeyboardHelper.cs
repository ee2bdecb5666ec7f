/*
 * Platform contract with a single call that hides the on-screen keyboard.
 */
namespace Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService
{
    public interface IKeyboardHelper
    {
        void HideKeyboard();
    }
}
