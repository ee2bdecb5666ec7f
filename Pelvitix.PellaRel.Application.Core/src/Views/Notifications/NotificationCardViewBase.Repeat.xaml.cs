namespace Pelvitix.PellaRel.Application.Core.Views.Notifications;

// A repeat, kept out of the build: the attribute and constructor of NotificationCardViewBase.ImageSize, which
// NotificationCardViewBase.xaml.cs holds too.
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NotificationCardViewBase : CustomPageSheet
{
    public NotificationCardViewBase()
    {
        this.InitializeComponent();
    }
}
