/*
 * Base content page with a white background that follows the app's requested layout direction and
 * can be set to swallow the back button.
 */
using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.Common;

public class CustomPageSheet : ContentPage
{
	public static readonly BindableProperty DisableBackButtonCloseProperty = BindableProperty.Create("DisableBackButtonClose", typeof(bool), typeof(CustomPageSheet), false);

    protected CustomPageSheet()
	{
		BackgroundColor = Colors.White;
		base.FlowDirection = ((AppInfo.RequestedLayoutDirection == LayoutDirection.RightToLeft) ? FlowDirection.RightToLeft : FlowDirection.LeftToRight);
	}

	public bool DisableBackButtonClose
	{
		get
		{
			return (bool)GetValue(DisableBackButtonCloseProperty);
		}
		set
		{
			SetValue(DisableBackButtonCloseProperty, value);
		}
	}

	/// <summary>
	/// Returning true marks the press as handled, so the page stays open; the default false lets
	/// normal back navigation close it.
	/// </summary>
	protected override bool OnBackButtonPressed()
	{
		return DisableBackButtonClose;
	}
}
