using Pelvitix.PellaRel.Application.Core.Views.Common;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace Pelvitix.PellaRel.Application.Core.Views.Notifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationCardViewBase : CustomPageSheet
    {
    }
}
