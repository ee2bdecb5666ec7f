/*
 * Code-behind for a .NET MAUI content page; its constructor does nothing beyond building the
 * page's controls from the matching XAML markup.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Microsoft.Maui.Controls;
using Serilog;
using System.Diagnostics.CodeAnalysis;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{

    [SuppressMessage("Code Smell", "S110:Inheritance tree of classes should not be too deep", Justification = "Needed for inheriting multiple UI elements")]
    /// <summary>
    /// ActiveMovementPdsView
    /// </summary>
    public partial class ActiveMovementPdsView : ContentPage
    {
        #region Constructors

        /// <summary>
        /// ActiveMovementPdsView constructor
        /// </summary>
        public ActiveMovementPdsView()
        {
            // Loads the page's XAML and creates its named elements; without this call the page
            // would show nothing and those element fields would stay null.
            this.InitializeComponent();

        }

        #endregion

        private sealed partial class rt
        {
            private object[] parentValues;
        }
    }
}
