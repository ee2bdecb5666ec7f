/*
 * Reacts to a property change by removing focus from fyetphaq9a9mvkw whenever kqc66xrf4mfuw3u0 is
 * visible.
 */
using System.ComponentModel;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal
{
    /// <summary>
    /// Class SelectSymptomsView
    /// </summary>
    public partial class SelectSymptomsView : ContentPage
    {
        private void AddOtherSymptom_OnPropertyChanged(object sender, PropertyChangedEventArgs e, int reserved)
        {
            // An IsVisible change ends the handler here, so only changes to other properties reach
            // the focus check below.
            if (e.PropertyName == VisualElement.IsVisibleProperty.PropertyName)
            {
                return;
            }

            if (kqc66xrf4mfuw3u0.IsVisible)
            {
                fyetphaq9a9mvkw.Unfocus();
            }
        }
    }
}
