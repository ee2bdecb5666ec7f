// Stand-in for CommunityToolkit.Maui: base of the behaviors that validate an element's text and set IsValid.
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>
    /// Attached to an element, validates the element's text (the Text of an Entry, Editor or other
    /// InputView; null for other elements) with <see cref="ValidateAsync"/> at the moments that
    /// <see cref="Flags"/> names, and puts the result in <see cref="IsValid"/>. IsValid binds two-way,
    /// so a plain binding carries each result to the view model (and the app may set it too).
    /// </summary>
    public abstract class ValidationBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidationBehavior), false, BindingMode.TwoWay);

        private readonly AttachedBindingContext _bindingContext;
        private VisualElement _element;
        private CancellationTokenSource _pending;

        protected ValidationBehavior()
        {
            _bindingContext = new AttachedBindingContext(this);
        }

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        /// <summary>When to validate. The default is on each change of the text.</summary>
        public ValidationFlags Flags { get; set; } = ValidationFlags.ValidateOnValueChanged;

        /// <summary>Whether <paramref name="value"/> (the element's text) is valid.</summary>
        protected abstract ValueTask<bool> ValidateAsync(object value, CancellationToken token);

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            _element = bindable;
            _bindingContext.Attach(bindable);
            bindable.PropertyChanged += OnElementPropertyChanged;
            bindable.Focused += OnElementFocused;
            bindable.Unfocused += OnElementUnfocused;

            if (Flags.HasFlag(ValidationFlags.ValidateOnAttaching))
            {
                Validate();
            }
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            bindable.PropertyChanged -= OnElementPropertyChanged;
            bindable.Focused -= OnElementFocused;
            bindable.Unfocused -= OnElementUnfocused;
            _pending?.Cancel();
            _pending = null;
            _bindingContext.Detach(bindable);
            _element = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == InputView.TextProperty.PropertyName
                && _element is InputView
                && Flags.HasFlag(ValidationFlags.ValidateOnValueChanged))
            {
                Validate();
            }
        }

        private void OnElementFocused(object sender, FocusEventArgs e)
        {
            if (Flags.HasFlag(ValidationFlags.ValidateOnFocusing))
            {
                Validate();
            }
        }

        private void OnElementUnfocused(object sender, FocusEventArgs e)
        {
            if (Flags.HasFlag(ValidationFlags.ValidateOnUnfocusing))
            {
                Validate();
            }
        }

        private void Validate()
        {
            // A newer validation makes an unfinished older one moot.
            _pending?.Cancel();
            var source = new CancellationTokenSource();
            _pending = source;

            var value = (_element as InputView)?.Text;
            var result = ValidateAsync(value, source.Token);
            if (result.IsCompleted)
            {
                // Finished at once (the usual case): IsValid is up to date when the event returns.
                // A failed validation throws here, to whoever raised the event.
                IsValid = result.Result;
                return;
            }

            _ = FinishAsync(result, source);
        }

        private async Task FinishAsync(ValueTask<bool> result, CancellationTokenSource source)
        {
            var isValid = await result;
            if (!source.IsCancellationRequested)
            {
                IsValid = isValid;
            }
        }
    }
}
