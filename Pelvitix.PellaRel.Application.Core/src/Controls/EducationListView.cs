namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// The list view of the question screens.
    /// </summary>
    public class EducationListView : ListView
    {
    }
}
