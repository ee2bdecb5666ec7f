/*
 * Registers the bindable properties of a modal view: four strings for its icon path, title and two
 * action captions, and two ICommand properties for its positive and negative actions, each with a
 * null default.
 */
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.Controls;

public partial class CommonModalView : ContentView
{
    /// <summary>
    /// Runs once, before the type is first used, so each property is registered before any instance
    /// binds to it; nameof keeps each registered name matched to its property.
    /// </summary>
    static CommonModalView()
    {
        // The Modal view icon.
        IconPathProperty = BindableProperty.Create(nameof(IconPath), typeof(string), typeof(CommonModalView), null);

        // The Modal view title.
        TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(CommonModalView), null);

        // Positive Action text.
        PositiveActionTextProperty = BindableProperty.Create(nameof(PositiveActionText), typeof(string), typeof(CommonModalView), null);

        // Negative Action text.
        NegativeActionTextProperty = BindableProperty.Create(nameof(NegativeActionText), typeof(string), typeof(CommonModalView), null);

        // Negative Action Command.
        NegativeActionCommandProperty = BindableProperty.Create(nameof(NegativeActionCommand), typeof(ICommand), typeof(CommonModalView), null);

        // Positive Action Command.
        PositiveActionCommandProperty = BindableProperty.Create(nameof(PositiveActionCommand), typeof(ICommand), typeof(CommonModalView), null);
    }
}
