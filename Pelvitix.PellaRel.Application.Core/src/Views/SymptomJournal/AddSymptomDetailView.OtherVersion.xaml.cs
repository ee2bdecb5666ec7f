/*
 * A MAUI page for adding symptom detail whose constructors load the XAML and then attach a symptom
 * detail view model, either a new one or one passed in. The nested template builds each list cell
 * in code: a tap anywhere on the cell's grid runs a command taken from a named element on the page
 * and passes the tapped item. The cell's label style comes from a value converter found first in
 * the page's resources, then in the application's.
 */
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal;
using System.Runtime.CompilerServices;
using Pelvitix.PellaRel.Application.Core.GlobalResources;
using Pelvitix.PellaRel.Application.Core.Resources;
using Pelvitix.PellaRel.Application.Core.ViewModel.Basal;
using Pelvitix.PellaRel.Application.Core.ViewModel.SymptomJournal;
using Pelvitix.PellaRel.Domain.PatientEngagement.SymptomJournal.Enum;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

/// <summary>
/// Class of Symptom Detail view
/// </summary>
/// <seealso cref="ContentPage" />
public partial class AddSymptomDetailView : ContentPage
{

        public AddSymptomDetailView()
        {
            // The XAML elements are created first so their bindings resolve against the context
            // set on the next line.
            InitializeComponent();
            this.BindingContext = new SymptomDetailViewModel();
            
        }
        /// <summary>
        /// The caller supplies the view model, so the same instance can be shared or prepared
        /// before the page opens.
        /// </summary>
        public  AddSymptomDetailView(
          SymptomDetailViewModel viewModel)
        {
            InitializeComponent();
            this.BindingContext = (object) viewModel;
            
        }

    /// <summary>
    /// Builds the cell shown for each item of the symptom list.
    /// </summary>
    private sealed class SymptomItemTemplate
    {
        private const string CommandSourceName = "";
        private const string CommandPath = "";
        private const string TextPath = "";
        private const string StyleConverterKey = "";
        private const string StyleConverterParameter = "";
        private const string StylePath = "";

        private readonly VisualElement owner;

        internal SymptomItemTemplate(VisualElement owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Each call builds a new cell, and the object return type matches the loader delegate that
        /// DataTemplate accepts.
        /// </summary>
        internal object LoadDataTemplate()
        {
            var tapGesture = new TapGestureRecognizer();
            // The named element is looked up each time a cell is built, so it must already be in
            // the owner's name scope by then.
            tapGesture.SetBinding(
                TapGestureRecognizer.CommandProperty,
                new Binding(CommandPath, source: owner.FindByName(CommandSourceName)));
            // Binding to "." passes the cell's own item, so the command receives the tapped item.
            tapGesture.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));

            var grid = new Grid
            {
                RowSpacing = 0,
                Padding = new Thickness(5, 0, 5, 0),
                VerticalOptions = LayoutOptions.Fill
            };
            // The gesture is on the grid rather than the label, so the padded area around the text
            // also responds to taps.
            grid.GestureRecognizers.Add(tapGesture);
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var label = new Label();
            Grid.SetRow(label, 0);
            label.SetBinding(Label.TextProperty, new Binding(TextPath));
            label.VerticalTextAlignment = TextAlignment.Center;
            label.SetBinding(
                VisualElement.StyleProperty,
                new Binding(
                    StylePath,
                    converter: FindConverter(StyleConverterKey),
                    converterParameter: StyleConverterParameter));
            grid.Children.Add(label);

            return new ViewCell { View = grid };
        }

        /// <summary>
        /// The page's resources take precedence over application-wide ones, and the result is null
        /// when the key is absent at both levels or the value is not a converter.
        /// </summary>
        private IValueConverter FindConverter(string key)
        {
            object value = null;
            if (!owner.Resources.TryGetValue(key, out value))
            {
                // The null-conditional skips this fallback when no application instance is
                // current.
                Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out value);
            }

            return value as IValueConverter;
        }
    }
    
}
