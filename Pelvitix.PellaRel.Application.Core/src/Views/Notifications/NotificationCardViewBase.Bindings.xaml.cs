/*
 * Builds the bindings used by the notification card view as five pairs, each pairing a path to a
 * property of InAppNotificationViewModelBase with a path "." to the whole binding context.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Notifications;
using Pelvitix.PellaRel.Application.Core.Views.Common;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.Notifications
{
    public partial class NotificationCardViewBase : CustomPageSheet
    {
        /// <summary>
        /// Each read of this expression-bodied getter creates a new Binding, and nameof keeps the
        /// path in step if the view model property is renamed.
        /// </summary>
        private static BindingBase ShareCommandBinding => new Binding(nameof(InAppNotificationViewModelBase.ShareCommand));

        /// <summary>
        /// Path "." resolves to the binding context object itself rather than one of its
        /// properties.
        /// </summary>
        private static BindingBase ShareCommandContextBinding => new Binding(".");

        private static BindingBase ShareIconVisibleBinding => new Binding(nameof(InAppNotificationViewModelBase.IsShareIconVisible));

        private static BindingBase ShareIconContextBinding => new Binding(".");

        private static BindingBase NotificationBodiesBinding => new Binding(nameof(InAppNotificationViewModelBase.NotificationBodies));

        private static BindingBase NotificationBodiesContextBinding => new Binding(".");

        private static BindingBase TitleBinding => new Binding(nameof(InAppNotificationViewModelBase.Title));

        private static BindingBase TitleContextBinding => new Binding(".");

        private static BindingBase MessageDateBinding => new Binding(nameof(InAppNotificationViewModelBase.MessageDate));

        private static BindingBase MessageDateContextBinding => new Binding(".");
    }
}
