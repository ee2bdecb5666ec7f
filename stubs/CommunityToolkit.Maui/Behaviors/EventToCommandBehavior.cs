// Stand-in for CommunityToolkit.Maui: runs a command when a named event of the attached element fires.
using System;
using System.Reflection;
using System.Windows.Input;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>
    /// Attached to an element, listens to the element's event named <see cref="EventName"/> (e.g.
    /// "TextChanged", "Focused", "Unfocused") and, each time it fires, runs <see cref="Command"/> with the
    /// event's arguments as parameter when the command can run.
    /// </summary>
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        private static readonly MethodInfo s_onEventRaised =
            typeof(EventToCommandBehavior).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly AttachedBindingContext _bindingContext;
        private VisualElement _element;
        private EventInfo _event;
        private Delegate _handler;
        private string _eventName;

        public EventToCommandBehavior()
        {
            _bindingContext = new AttachedBindingContext(this);
        }

        /// <summary>The name of the attached element's event that runs the command.</summary>
        public string EventName
        {
            get => _eventName;
            set
            {
                if (_eventName == value)
                {
                    return;
                }

                _eventName = value;
                if (_element != null)
                {
                    Unsubscribe();
                    Subscribe();
                }
            }
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _element = bindable;
            _bindingContext.Attach(bindable);
            Subscribe();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            Unsubscribe();
            _bindingContext.Detach(bindable);
            _element = null;
            base.OnDetachingFrom(bindable);
        }

        private void Subscribe()
        {
            if (string.IsNullOrEmpty(_eventName))
            {
                return;
            }

            var eventInfo = _element.GetType().GetEvent(_eventName, BindingFlags.Instance | BindingFlags.Public)
                ?? throw new ArgumentException(
                    $"EventToCommandBehavior: {_element.GetType().FullName} has no public event named '{_eventName}'.");

            // OnEventRaised(object, object) binds to any (sender, args) handler type whose args are a reference type.
            _handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, s_onEventRaised);
            eventInfo.AddEventHandler(_element, _handler);
            _event = eventInfo;
        }

        private void Unsubscribe()
        {
            if (_event != null && _handler != null)
            {
                _event.RemoveEventHandler(_element, _handler);
            }

            _event = null;
            _handler = null;
        }

        private void OnEventRaised(object sender, object eventArgs)
        {
            var command = Command;
            if (command != null && command.CanExecute(eventArgs))
            {
                command.Execute(eventArgs);
            }
        }
    }
}
