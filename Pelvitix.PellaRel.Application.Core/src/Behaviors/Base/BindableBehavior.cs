namespace Pelvitix.PellaRel.Application.Core.Behaviors.Base
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// BindableBehavior
    /// </summary>
    /// <typeparam name="T">
    /// </typeparam>
    /// <seealso cref="Microsoft.Maui.Controls.Behavior{T}" />
    public class BindableBehavior<T> : Behavior<T> where T : BindableObject
    {
        private T associatedObject;

        /// <summary>
        /// Gets the associated object.
        /// </summary>
        /// <value>
        /// The associated object.
        /// </value>
        public T AssociatedObject { get => this.associatedObject; private set => this.associatedObject = value; }

        /// <summary>
        /// Called when [attached to].
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        protected override void OnAttachedTo(T bindable)
        {
            base.OnAttachedTo(bindable);
            this.AssociatedObject = bindable;

            if (bindable.BindingContext != null)
            {
                this.BindingContext = bindable.BindingContext;
            }

            bindable.BindingContextChanged += this.OnBindingContextChanged;
        }

        /// <summary>
        /// Called when [binding context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            this.OnBindingContextChanged();
        }

        /// <summary>
        /// Called when [detaching from].
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        protected override void OnDetachingFrom(T bindable)
        {
            bindable.BindingContextChanged -= this.OnBindingContextChanged;
        }

        /// <summary>
        /// Called when the binding context changes; takes over the binding context of the associated object.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            this.BindingContext = this.AssociatedObject.BindingContext;
        }
    }
}
