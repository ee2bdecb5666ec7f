// Stand-in for CommunityToolkit.Maui: lets a behavior's bindings resolve against the element it is attached to.
using System;
using Microsoft.Maui.Controls;

namespace CommunityToolkit.Maui.Behaviors
{
    /// <summary>
    /// A behavior is not in the element tree, so it does not inherit a binding context by itself.
    /// The app binds behavior properties with plain bindings (e.g. new Binding("IsEmailValid")) that
    /// are meant for the element's view model: this makes the behavior inherit the element's binding
    /// context while it is attached (a binding context set on the behavior itself still wins).
    /// </summary>
    internal sealed class AttachedBindingContext
    {
        private readonly BindableObject _behavior;
        private BindableObject _element;

        public AttachedBindingContext(BindableObject behavior)
        {
            _behavior = behavior;
        }

        public void Attach(BindableObject element)
        {
            _element = element;
            element.BindingContextChanged += OnElementBindingContextChanged;
            BindableObject.SetInheritedBindingContext(_behavior, element.BindingContext);
        }

        public void Detach(BindableObject element)
        {
            element.BindingContextChanged -= OnElementBindingContextChanged;
            _element = null;
            BindableObject.SetInheritedBindingContext(_behavior, null);
        }

        private void OnElementBindingContextChanged(object sender, EventArgs e)
            => BindableObject.SetInheritedBindingContext(_behavior, _element?.BindingContext);
    }
}
