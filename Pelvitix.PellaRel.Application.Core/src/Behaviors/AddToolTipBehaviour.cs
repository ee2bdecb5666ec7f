using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;

namespace Pelvitix.PellaRel.Application.Core.Behaviors
{
    using System.Windows.Input;
    using Pelvitix.PellaRel.Application.Core.Behaviors.Base;
    using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
    using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

    /// <summary>
    /// AddToolTipBehaviour
    /// </summary>
    /// <seealso cref="Microsoft.Maui.Controls.Behavior{Microsoft.Maui.Controls.View}" />
    public class AddToolTipBehaviour : BindableBehavior<View>
    {
        /// <summary>
        /// The command property
        /// </summary>
        public static readonly BindableProperty CommandProperty =
        BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(AddToolTipBehaviour), null);

        /// <summary>
        /// The command parameter property
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(AddToolTipBehaviour), null);

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>
        /// The command.
        /// </value>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// Gets or sets the command parameter.
        /// </summary>
        /// <value>
        /// The command parameter.
        /// </value>
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        /// <summary>
        /// Called when [attached to].
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            var tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Tapped += this.PerformCommand;
            bindable.GestureRecognizers.Add(tapGestureRecognizer);
        }

        /// <summary>
        /// Called when [detaching from].
        /// </summary>
        /// <param name="bindable">The bindable.</param>
        protected override void OnDetachingFrom(View bindable)
        {
            bindable.GestureRecognizers.Clear();
            base.OnDetachingFrom(bindable);
        }

        /// <summary>
        /// Performs the command.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TappedEventArgs" /> instance containing the event data.</param>
        private void PerformCommand(object sender, EventArgs e)
        {
            if (this.Command == null)
            {
                return;
            }

            var viewHelper = ViewModelLocator.Resolve<IViewHelper>();
            var element = sender as VisualElement;
            var coordinates = viewHelper.GetCoordinates(sender as VisualElement);
            if (coordinates == null)
            {
                return;
            }

            var toolTipParams = new ToolTipParams(coordinates.Value, this.CommandParameter, element.Width);
            if (this.Command.CanExecute(toolTipParams))
            {
                this.Command.Execute(toolTipParams);
            }
        }
    }
}
