// Stand-in for the phone's platform head: it builds the app through MauiProgram, creates its window
// and raises the window's life cycle as Android does, starts the loading process and reports the
// phone's changes and the app's going to the background and back as the Android head does, and
// shows the current screen as text for the commands of the console.
using System.Collections;
using System.Reactive.Linq;
using System.Reflection;
using Microsoft.Extensions.DependencyInjection;
using Pelvitix.PellaRel.Application.Core;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.ApplicationService;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.Stubs.Host;

public sealed class PhoneHost
{
    private static readonly MethodInfo s_SendTapped = typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic);
    private readonly Dictionary<Element, (ItemsView List, object Item)> _items = new();

    private bool _isInBackground;

    private PhoneHost(MainLoop loop, App app, Window window)
    {
        Loop = loop;
        App = app;
        Window = window;

        // The app moves itself to the background (the back button of a first screen): the phone
        // leaves it, as Android does with the activity.
        ViewModelLocator.Resolve<IPlatformStateEvents>()?.PlatformEvents.Where(platformEvent => platformEvent == PlatformEvents.AppBackGround).Subscribe(_ => loop.Dispatch(() => GoToBackground()));
    }

    public MainLoop Loop { get; }

    public App App { get; }

    public Window Window { get; }

    /// <summary>
    /// Starts the app on a phone whose storage is the data folder: the window is created and
    /// started (App.OnStart), and the app's navigation is up.
    /// </summary>
    public static PhoneHost Start(string dataFolder)
    {
        Phone.Install(dataFolder);
        var loop = new MainLoop();
        Phone.UseMainThread(loop);
        var host = loop.Run(() =>
        {
            var mauiApp = MauiProgram.CreateMauiApp();
            var app = (App)mauiApp.Services.GetRequiredService<IApplication>();
            var window = (Window)((IApplication)app).CreateWindow(new ActivationState(new MauiContext(mauiApp.Services)));
            app.PageAppearing += (_, page) => ShowOnScreen(page);
            ((IWindow)window).Created();
            ((IWindow)window).Activated();
            return new PhoneHost(loop, app, window);
        });
        var end = DateTime.UtcNow.AddSeconds(30);
        while (!loop.Run(() => host.App.IsNavigationInitialized) && DateTime.UtcNow < end)
        {
            Thread.Sleep(50);
        }

        return host;
    }

    /// <summary>
    /// What the Android head does once the app has started: the loading process of a launch, and
    /// the app's background jobs are scheduled.
    /// </summary>
    public void StartLoading()
    {
        _ = Task.Run(() => ViewModelLocator.Resolve<IApplicationService>().PerformQuickLoadingProcess(true));
        ViewModelLocator.Resolve<IApplicationService>().ScheduleBackgroundExecutionWorkers();
    }

    /// <summary>
    /// Lets the app finish what it is doing.
    /// </summary>
    public void Settle(double atMostSeconds = 15)
    {
        Thread.Sleep(200);
        Loop.WaitUntilIdle(TimeSpan.FromMilliseconds(600), TimeSpan.FromSeconds(atMostSeconds));
    }

    public ViewModelBase CurrentViewModel => Loop.Run(() => CurrentPage()?.BindingContext as ViewModelBase);

    /// <summary>
    /// The current screen: its page type, then each visible element with its index.
    /// </summary>
    public string Screen()
    {
        return Loop.Run(() =>
        {
            var page = CurrentPage();
            var popUp = ViewModelLocator.Resolve<IPopUpService>()?.GetCurrentPopup() ?? PopUpNames.None;
            var lines = new List<string> { "== " + (page?.GetType().Name ?? "(no page)") + (Window.Page is FlyoutPage { IsPresented: true } ? " (menu open)" : string.Empty) + (popUp == PopUpNames.None ? string.Empty : $" (popup {popUp})") + (_isInBackground ? " (in the background)" : string.Empty) };
            var elements = Elements();
            for (var index = 0; index < elements.Count; index++)
            {
                lines.Add($"[{index + 1}] {Describe(elements[index])}");
            }

            return string.Join(Environment.NewLine, lines);
        });
    }

    public void Tap(int number)
    {
        Loop.Run(() =>
        {
            var element = Element(number);
            if (element is IButtonController button)
            {
                button.SendClicked();
            }
            else if (element is CheckBox { IsEnabled: true, InputTransparent: false } checkBox && checkBox.GestureRecognizers.Count == 0)
            {
                // A check box that the page leaves to itself turns on or off.
                checkBox.IsChecked = !checkBox.IsChecked;
            }
            else if (element is View view)
            {
                // One tap fires the recognizers that ask for one tap.
                foreach (var recognizer in view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(recognizer => recognizer.NumberOfTapsRequired == 1))
                {
                    s_SendTapped.Invoke(recognizer, new object[] { view, null });
                }
            }

            if (element is Page { Parent: TabbedPage tabbed } tab)
            {
                tabbed.CurrentPage = tab;
            }

            if (element != null && _items.TryGetValue(element, out var item))
            {
                if (item.List is CarouselView carousel)
                {
                    // A tap on an item of a carousel swipes to it.
                    carousel.CurrentItem = item.Item;
                    carousel.Position = carousel.ItemsSource.Cast<object>().ToList().IndexOf(item.Item);
                }
                else
                {
                    ((SelectableItemsView)item.List).SelectedItem = item.Item;
                }
            }

            return true;
        });
    }

    public void Type(int number, string text)
    {
        Loop.Run(() =>
        {
            var element = Element(number);
            if (element is InputView input)
            {
                // The user taps the field, types, and leaves it.
                ((IView)input).IsFocused = true;
                input.Text = text;
                ((IView)input).IsFocused = false;
            }
            else if (element is PickerControl picker && picker.ItemsSource?.Contains(text) == true)
            {
                // Turns the wheel to the value.
                picker.SelectedValue = text;
            }

            return true;
        });
    }

    /// <summary>
    /// Changes a setting of the phone; the Bluetooth adapter, the location services and the network
    /// report their change as Android's broadcasts do. False for a setting the phone does not have.
    /// </summary>
    public bool Set(string name, bool on)
    {
        if (!PhoneSettings.Names.Contains(name))
        {
            return false;
        }

        Phone.Settings.Set(name, on);
        PlatformEvents? change = name switch
        {
            "bluetooth" => PlatformEvents.BluetoothChange,
            "location" => PlatformEvents.GPSStatusChange,
            "network" => PlatformEvents.NetworkChange,
            _ => null,
        };
        if (change != null)
        {
            Loop.Run(() => Report(change.Value));
        }

        return true;
    }

    /// <summary>
    /// Moves the patient's monitor in or out of the phone's range, or has it fail the symptoms it
    /// records. False for a place the monitor cannot be.
    /// </summary>
    public bool SetMonitor(string state)
    {
        var index = Array.IndexOf(PhoneSettings.MonitorStates, state);
        if (index < 0)
        {
            return false;
        }

        Phone.Settings.MonitorState = Phone.Monitor.State = (Monitor.MonitorState)index;
        return true;
    }

    /// <summary>
    /// The user leaves the app for the phone's home screen: the app goes to the background.
    /// </summary>
    public void Home()
    {
        Loop.Run(() => GoToBackground() && Report(PlatformEvents.AppBackGround));
    }

    /// <summary>
    /// The user comes back to the app (from the phone's settings, say): it comes to the foreground,
    /// having gone to the background first where it had not.
    /// </summary>
    public void Resume()
    {
        Home();
        Loop.Run(() =>
        {
            _isInBackground = false;
            ((IWindow)Window).Resumed();
            ((IWindow)Window).Activated();
            return Report(PlatformEvents.AppForeGround);
        });
    }

    /// <summary>
    /// The phone's back button.
    /// </summary>
    public void Back()
    {
        Loop.Run(() => Window.Page?.SendBackButtonPressed());
    }

    /// <summary>
    /// The window goes to the background, unless it is there; false if it was.
    /// </summary>
    private bool GoToBackground()
    {
        if (_isInBackground)
        {
            return false;
        }

        _isInBackground = true;
        ((IWindow)Window).Deactivated();
        ((IWindow)Window).Stopped();
        return true;
    }

    private static bool Report(PlatformEvents platformEvent)
    {
        ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(platformEvent);
        return true;
    }

    /// <summary>
    /// The phone shows a page that appears: it is laid out on the screen and its web views load.
    /// </summary>
    private static void ShowOnScreen(Page page)
    {
        var display = DeviceDisplay.Current.MainDisplayInfo;
        var screen = new Size(display.Width / display.Density, display.Height / display.Density);
        ((IView)page).Measure(screen.Width, screen.Height);
        ((IView)page).Arrange(new Rect(Point.Zero, screen));
        foreach (var webView in page.GetVisualTreeDescendants().OfType<CustomWebView>())
        {
            PhoneWebView.Attach(webView);
        }
    }

    private Page CurrentPage()
    {
        var page = Window.Navigation.ModalStack.LastOrDefault() ?? Window.Page;
        while (true)
        {
            switch (page)
            {
                case FlyoutPage flyout:
                    page = flyout.IsPresented ? flyout.Flyout : flyout.Detail;
                    break;
                case NavigationPage navigation:
                    page = navigation.CurrentPage;
                    break;
                case TabbedPage tabbed:
                    page = tabbed.CurrentPage;
                    break;
                default:
                    return page;
            }
        }
    }

    private Element Element(int number)
    {
        var elements = Elements();
        return number >= 1 && number <= elements.Count ? elements[number - 1] : null;
    }

    private List<Element> Elements()
    {
        var found = new List<Element>();
        _items.Clear();
        var page = CurrentPage();
        Collect(page, found);
        if (page?.Parent is TabbedPage tabbed)
        {
            // The tab bar, under the tab's page.
            found.AddRange(tabbed.Children);
        }

        return found;
    }

    private void Collect(IVisualTreeElement element, List<Element> found)
    {
        if (element is VisualElement { IsVisible: false })
        {
            return;
        }

        if (element is Label or Button or ImageButton or InputView or CheckBox or CustomWebView or PickerControl || (element is View view && (view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() || _items.ContainsKey(view))))
        {
            found.Add((Element)element);
        }

        if (element is ListView list)
        {
            // The cells of its items.
            CollectItems(list, list.Header, list.ItemsSource, item => (list.ItemTemplate?.CreateContent() as ViewCell)?.View, list.Footer, found);
        }

        if (element is ItemsView items)
        {
            // The items a collection view shows, each made from its template; a tap on an item of a carousel
            // swipes to it, and one on an item of a
            // selectable list selects it.
            CollectItems(items, (items as StructuredItemsView)?.Header, items.ItemsSource, item =>
            {
                var itemView = (items.ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, items) : items.ItemTemplate)?.CreateContent() as View;
                if (itemView != null && items is SelectableItemsView { SelectionMode: not SelectionMode.None } or CarouselView)
                {
                    _items[itemView] = (items, item);
                }

                return itemView;
            }, (items as StructuredItemsView)?.Footer, found);
        }

        // The cells a list view makes for itself are shown above, from its items.
        foreach (var child in element.GetVisualChildren().Where(child => element is not ListView || child is not Cell))
        {
            Collect(child, found);
        }
    }

    /// <summary>
    /// Collects a list's header, the view its template makes of each of its items, and its footer.
    /// An item's view stands in the list, not in the cell that made it.
    /// </summary>
    private void CollectItems(Element list, object header, IEnumerable items, Func<object, View> itemView, object footer, List<Element> found)
    {
        var parts = new List<View> { header as View };
        foreach (var item in items ?? Array.Empty<object>())
        {
            if (itemView(item) is { } view)
            {
                view.BindingContext = item;
                view.Parent = list;
                parts.Add(view);
            }
        }

        parts.Add(footer as View);
        foreach (var part in parts.Where(part => part != null))
        {
            part.Parent ??= list;
            Collect(part, found);
        }
    }

    private static string Describe(Element element)
    {
        var automationId = string.IsNullOrEmpty(element.AutomationId) ? string.Empty : $" ({element.AutomationId})";
        return element switch
        {
            Label label => $"Label \"{label.FormattedText?.ToString() ?? label.Text}\"{automationId}",
            Button button => $"Button \"{button.Text}\"{automationId}{(button.IsEnabled ? string.Empty : " disabled")}",
            ImageButton imageButton => $"Button [{imageButton.Source}]{automationId}",
            CustomWebView webView => $"WebView \"{PhoneWebView.Text(webView)}\"{automationId}",
            Entry entry => $"Entry \"{entry.Text}\" placeholder \"{entry.Placeholder}\"{automationId}",
            InputView input => $"{input.GetType().Name} \"{input.Text}\"{automationId}",
            CheckBox checkBox => $"CheckBox [{(checkBox.IsChecked ? "x" : " ")}]{automationId}{(checkBox.IsEnabled ? string.Empty : " disabled")}",
            PickerControl picker => $"Picker \"{picker.SelectedValue}\"{automationId}",
            Page { Parent: TabbedPage tabbed } tab => $"Tab {tab.GetType().Name}{(tabbed.CurrentPage == tab ? " (selected)" : string.Empty)}",
            _ => $"{element.GetType().Name} (tap){automationId}",
        };
    }
}
