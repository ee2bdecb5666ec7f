/*
 * Declares an empty ViewCell subclass, usable as its own type for styling or handlers.
 */
namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class TableViewCell : ViewCell
    {
    }
}
