/*
 * Adds a bindable ImageSize property of type Size to the notification card base, backed by
 * ImageSizeProperty so that it can be bound and styled.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Notifications;
using Pelvitix.PellaRel.Application.Core.Views.Common;
using CommunityToolkit.Maui.Core;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Views.Notifications;

public partial class NotificationCardViewBase : CustomPageSheet
{
    /// <summary>
    /// No default value is given, so the property starts at the Size default of 0 by 0.
    /// </summary>
    public static readonly BindableProperty ImageSizeProperty = BindableProperty.Create(nameof(ImageSize), typeof(Size), typeof(NotificationCardViewBase));

    public Size ImageSize
    {
        get => (Size)this.GetValue(ImageSizeProperty);
        set => this.SetValue(ImageSizeProperty, value);
    }
}
