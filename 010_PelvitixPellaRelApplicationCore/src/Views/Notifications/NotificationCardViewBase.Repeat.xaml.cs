namespace Pelvitix.PellaRel.Application.Core.Views.Notifications;

// A repeat, kept out of the build: NotificationCardViewBase.2's attribute and constructor, which
// NotificationCardViewBase.xaml.cs holds too.
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NotificationCardViewBase : CustomPageSheet
{
    public NotificationCardViewBase()
    {
        this.InitializeComponent();
    }
}
