using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    /// <summary>
    /// One button of a SegmentedControl: its title, its AutomationId and the command it runs.
    /// </summary>
    public class Segment
    {
        public string Title { get; set; }

        public string AutomationId { get; set; }

        public ICommand SegmentClickCommand { get; set; }
    }
}
