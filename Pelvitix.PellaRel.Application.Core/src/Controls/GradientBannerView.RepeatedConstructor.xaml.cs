/*
 * Constructs the banner view from its XAML markup.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;

namespace Pelvitix.PellaRel.Application.Core.Controls;

public partial class GradientBannerView : ContentView
{
	public GradientBannerView()
	{
		// Without this call the view shows no content.
		InitializeComponent();
	}
}
