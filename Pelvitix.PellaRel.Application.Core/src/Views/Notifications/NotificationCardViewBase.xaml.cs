/*
 * Code-behind for a notification sheet page that builds its compiled XAML content and, on Android
 * only, asks the notification list's header to be measured again whenever the list changes size.
 */
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Xaml;
using Pelvitix.PellaRel.Application.Core.Views.Common;
using Pelvitix.PellaRel.Application.Core.Views.Notifications;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;

namespace Pelvitix.PellaRel.Application.Core.Views.Notifications;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class NotificationCardViewBase : CustomPageSheet
{
    /// <summary>
    /// The constructor for the NotificationCardViewBase
    /// </summary>
    public NotificationCardViewBase() //NOSONAR
    {
        InitializeComponent();
    }

    private void NotificationCollectionView_SizeChanged(object sender, EventArgs e)
    {
        // The platform service is resolved on every size change, and a header that is not a
        // VisualElement is skipped.
        if (ViewModelLocator.Resolve<ICrossPlatformService>().GetMobilePlatform() == MobilePlatform.Android && this.notificationCollectionView.Header is VisualElement element)
        {
            // Invalidates the header's measurement so the layout computes its size again.
            element.InvalidateMeasureNonVirtual(InvalidationTrigger.Undefined); //NOSONAR
        }
    }
}
