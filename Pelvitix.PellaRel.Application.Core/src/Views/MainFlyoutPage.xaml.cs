/*
 * Flyout host page that keeps the menu view model in step with the flyout and platform state. Each
 * IsPresented change updates iOS menu accessibility and sets IsBusy from popup visibility. Back
 * presses are forwarded as a platform event, and size changes are stored in ScreenDimensions on
 * non-phone Android in right-to-left layout.
 */
using System;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
using Microsoft.Maui;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views;

public partial class MainFlyoutPage : FlyoutPage
{
	public MainFlyoutPage()
	{
		InitializeComponent();
		base.IsPresentedChanged += OnIsPresentedChanged;

		if (DeviceInfo.Platform == DevicePlatform.iOS)
		{
			// On iOS the page direction is set opposite to the requested one, so a LeftToRight
			// request yields RightToLeft.
			base.FlowDirection = ((Microsoft.Maui.ApplicationModel.AppInfo.RequestedLayoutDirection == Microsoft.Maui.ApplicationModel.LayoutDirection.LeftToRight) ? Microsoft.Maui.FlowDirection.RightToLeft : Microsoft.Maui.FlowDirection.LeftToRight);
		}
	}

	public override bool ShouldShowToolbarButton()
	{
		return false;
	}

	private void OnIsPresentedChanged(object? sender, EventArgs e)
	{
		MasterMenuViewModel masterMenuViewModel = base.Flyout.BindingContext as MasterMenuViewModel;
		if (DeviceInfo.Platform == DevicePlatform.iOS)
		{
			masterMenuViewModel!.SetAccessibility_MenuItems(base.IsPresented);
		}

		masterMenuViewModel!.IsBusy = ViewModelLocator.Resolve<IPopUpService>().IsAnyPopUpVisible();
	}

	protected override bool OnBackButtonPressed()
	{
		ViewModelLocator.Resolve<IPlatformStateEvents>().HandlePlatformEvents(PlatformEvents.AndroidBackButton);
		// Returning false leaves the default back handling in place after the event is raised.
		return false;
	}

	protected override void OnSizeAllocated(double width, double height)
	{
		base.OnSizeAllocated(width, height);
		// ScreenDimensions is only rewritten when the new size differs from the stored one.
		if (DeviceInfo.Platform == DevicePlatform.Android && base.FlowDirection == Microsoft.Maui.FlowDirection.RightToLeft && (ScreenDimensions.Width != width || ScreenDimensions.Height != height) && DeviceInfo.Idiom != DeviceIdiom.Phone)
		{
			ScreenDimensions.Width = width;
			ScreenDimensions.Height = height;
		}
	}

	public bool ShouldShowToolbarButton(int value)
	{
		return true;
	}
}
