/*
 * Extends the message detail view to size its scroll container from the embedded web view's
 * content and to prompt a disclaimer on Android. Each content-height change sets the container's
 * requested height: a fixed 250 on iOS, and on other platforms the current height plus the
 * reported value, capped at 80% of the view's height, plus 50.
 */
using CommunityToolkit.Mvvm.Messaging;
using Pelvitix.PellaRel.Application.Core.ViewModels.Messages;
using Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Utilities;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
using Pelvitix.PellaRel.Infrastructure.Utilities.CrossPlatformService;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Views.Messages;

public class MessageDetailOnboardingView : MessageDetailView
{
    private ICrossPlatformService crossPlatformService;
    public MessageDetailOnboardingView() : base()
    {
        crossPlatformService = ApplicationContainer.Resolve<ICrossPlatformService>();
        DetailWebView.ContentHeightChanged += OnContentHeightChange;
    }

    private void OnContentHeightChange(object? sender, double e)
    {
        crossPlatformService = ApplicationContainer.Resolve<ICrossPlatformService>();
        // Example: with a view height of 1000, a container height of 300 and a reported value of
        // 600, the sum of 900 is capped at 800 and the request becomes 850, so the added 50 can
        // push it past the cap.
        var heightRequest = ScrollViewContainer.Height + e;
        if (heightRequest > this.Height * 0.8)
            heightRequest = this.Height * 0.8;
        if (crossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
        {
            ScrollViewContainer.HeightRequest = 250;
        }
        else
        {
            ScrollViewContainer.HeightRequest = heightRequest + 50;
        }
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);
        // Size allocation can happen more than once, so DisClaimerModalEvent may run on each
        // layout pass; nothing runs if BindingContext is not a MessageDetailOnboardingViewModel.
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            var viewModel = BindingContext as MessageDetailOnboardingViewModel;
            viewModel?.DisClaimerModalEvent();
        }
    }
}
