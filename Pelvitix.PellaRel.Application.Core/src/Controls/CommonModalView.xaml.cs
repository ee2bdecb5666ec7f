/*
 * Defines a reusable MAUI content view for a modal with an icon, a title and a positive and a
 * negative action, each action given as a label text and an ICommand. Every value is a bindable
 * property, so a page can set it in XAML or bind it to a view model; each CLR property only
 * forwards to GetValue and SetValue on its registered BindableProperty.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using System.Windows.Input;

namespace Pelvitix.PellaRel.Application.Core.Controls;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CommonModalView : ContentView
{
    /// <summary>
    /// Each registration uses nameof so the registered name matches its CLR wrapper, which bindings
    /// rely on; every default here is null.
    /// </summary>
    public static readonly BindableProperty IconPathProperty =
        BindableProperty.Create(nameof(IconPath), typeof(string), typeof(CommonModalView), default(string));

    public static readonly BindableProperty TitleProperty =
        BindableProperty.Create(nameof(Title), typeof(string), typeof(CommonModalView), default(string));

    public static readonly BindableProperty PositiveActionTextProperty =
        BindableProperty.Create(nameof(PositiveActionText), typeof(string), typeof(CommonModalView), default(string));

    public static readonly BindableProperty NegativeActionTextProperty =
        BindableProperty.Create(nameof(NegativeActionText), typeof(string), typeof(CommonModalView), default(string));

    /// <summary>
    /// Each command is registered apart from its label text, so a caller can bind an action without
    /// touching the label.
    /// </summary>
    public static readonly BindableProperty NegativeActionCommandProperty =
        BindableProperty.Create(nameof(NegativeActionCommand), typeof(ICommand), typeof(CommonModalView), default(ICommand));

    public static readonly BindableProperty PositiveActionCommandProperty =
        BindableProperty.Create(nameof(PositiveActionCommand), typeof(ICommand), typeof(CommonModalView), default(ICommand));

    public CommonModalView()
    {
        // InitializeComponent loads the view's XAML and must run before any named child element is
        // used.
        InitializeComponent();
    }

    public string IconPath
    {
        // The cast matches the type string given to BindableProperty.Create for this property.
        get => (string)GetValue(IconPathProperty);
        set => SetValue(IconPathProperty, value);
    }

    public string Title
    {
        get => (string)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string PositiveActionText
    {
        get => (string)GetValue(PositiveActionTextProperty);
        set => SetValue(PositiveActionTextProperty, value);
    }

    public string NegativeActionText
    {
        get => (string)GetValue(NegativeActionTextProperty);
        set => SetValue(NegativeActionTextProperty, value);
    }

    public ICommand NegativeActionCommand
    {
        get => (ICommand)GetValue(NegativeActionCommandProperty);
        set => SetValue(NegativeActionCommandProperty, value);
    }

    public ICommand PositiveActionCommand
    {
        get => (ICommand)GetValue(PositiveActionCommandProperty);
        set => SetValue(PositiveActionCommandProperty, value);
    }
}
