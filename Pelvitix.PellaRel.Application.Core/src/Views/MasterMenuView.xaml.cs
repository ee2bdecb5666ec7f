/*
 * Code-behind for the master menu view; constructing it only builds the elements declared in XAML.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views
{
    [ExcludeFromCodeCoverage] //Code does not contain any functionality.
    public partial class MasterMenuView
    {
        public MasterMenuView()
        {
            // Must run before anything touches named elements, which don't exist until it has been
            // called.
            InitializeComponent();
        }
    }
}
