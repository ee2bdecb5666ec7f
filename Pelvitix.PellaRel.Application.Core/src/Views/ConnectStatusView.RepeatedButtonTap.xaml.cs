/*
 * Runs Command2 of the bound HomePageViewModel's connection-status configuration on tap; any other
 * binding context ignores the tap.
 */
using System;
using Pelvitix.PellaRel.Application.Core.Services;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views;
public partial class ConnectStatusView : ContentView
{
	private void Button2Tapped(object? sender, EventArgs e, int value)
	{
		if (BindingContext is HomePageViewModel homePageViewModel)
		{
			ConnectionStatusService.CustomCommand<string> customCommand = homePageViewModel.ConnectionStatusConfiguration.Command2;
			// With no Handler, Result is called directly with an empty string; otherwise Handler
			// receives Result.
			if (customCommand.Handler == null)
			{
				customCommand.Result.Invoke(string.Empty);
			}
			else
			{
				customCommand.Handler(customCommand.Result);
			}
		}
	}
}
