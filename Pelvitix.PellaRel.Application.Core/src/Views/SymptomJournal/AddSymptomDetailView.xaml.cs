namespace Pelvitix.PellaRel.Application.Core.Views.SymptomJournal;

using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomJournal;
using Microsoft.Maui.Devices;

/// <summary>
/// Represents the add/edit symptom journal view.
/// </summary>
public partial class AddSymptomDetailView : ContentPage
{
    /// <summary>
    /// The primary button command property
    /// </summary>
    public static readonly BindableProperty PrimaryButtonCommandProperty = BindableProperty.Create(nameof(PrimaryButtonCommand), typeof(Command), typeof(AddSymptomDetailView), defaultBindingMode: BindingMode.TwoWay);
    
    /// <summary>
    /// The secondary button command property
    /// </summary>
    public static readonly BindableProperty SecondaryButtonCommandProperty = BindableProperty.Create(nameof(SecondaryButtonCommand), typeof(Command), typeof(AddSymptomDetailView), defaultBindingMode: BindingMode.TwoWay);
    
    /// <summary>
    /// The primary buttom text property
    /// </summary>
    public static readonly BindableProperty PrimaryButtonTextProperty = BindableProperty.Create(nameof(PrimaryButtonText), typeof(string), typeof(AddSymptomDetailView), defaultBindingMode: BindingMode.TwoWay);
    
    /// <summary>
    /// The secondary buttom text property
    /// </summary>
    public static readonly BindableProperty SecondaryButtonTextProperty = BindableProperty.Create(nameof(SecondaryButtonText), typeof(string), typeof(AddSymptomDetailView), defaultBindingMode: BindingMode.TwoWay);
    
    /// <summary>
    /// Initializes a new instance of the <see cref="AddSymptomDetailView"/> class.
    /// </summary>
    public AddSymptomDetailView() => InitializeComponent();

    /// <summary>
    /// Handler for the add button. It is async void, as event handlers must be, yet it awaits
    /// nothing, so it runs to completion on the UI thread before returning.
    /// </summary>
    private async void OnAddButtonClicked(object sender, EventArgs e)
    {
        // The popup is driven by the view model. If the binding context is not an
        // AddSymptomDetailViewModel, the popup flag is left untouched, but the iOS step below
        // still runs.
        if (this.BindingContext is AddSymptomDetailViewModel viewModel)
        {
            viewModel.ShowPopUp = true;
        }

        // Only iOS turns input back on for the scroll area here. Other platforms keep whatever
        // InputTransparent value they already have.
        if (DeviceInfo.Platform == DevicePlatform.iOS)
        {
            scrollView.InputTransparent = false;
        }
    }

    /// <summary>
    /// Gets or sets the popup primary button command.
    /// </summary>
    public Command PrimaryButtonCommand
    {
        // The cast fails at runtime if a value bound here is not a Command. A plain ICommand does
        // not satisfy it.
        get => (Command)GetValue(PrimaryButtonCommandProperty);
        set => SetValue(PrimaryButtonCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the popup secondary button command.
    /// </summary>
    public Command SecondaryButtonCommand
    {
        get => (Command)GetValue(SecondaryButtonCommandProperty);
        set => SetValue(SecondaryButtonCommandProperty, value);
    }

    /// <summary>
    /// Gets or sets the primary popup button text.
    /// </summary>
    public string PrimaryButtonText
    {
        // Returns null until a label is set or bound, because the property is created without a
        // default value.
        get => (string)GetValue(PrimaryButtonTextProperty);
        set => SetValue(PrimaryButtonTextProperty, value);
    }

    /// <summary>
    /// Gets or sets the secondary popup button text.
    /// </summary>
    public string SecondaryButtonText
    {
        get => (string)GetValue(SecondaryButtonTextProperty);
        set => SetValue(SecondaryButtonTextProperty, value);
    }
}
