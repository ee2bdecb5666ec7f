/*
 * Code-behind for a MAUI content page whose entire layout is declared in its paired XAML markup.
 */
using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Microsoft.Maui;
using static Pelvitix.PellaRel.Application.Core.MauiProgram;

namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals;

public partial class BloodPressureManualEntryView : ContentPage
{
	public BloodPressureManualEntryView()
	{
		// Builds the XAML-defined controls; named elements are null until this runs.
		InitializeComponent();
	}
}
