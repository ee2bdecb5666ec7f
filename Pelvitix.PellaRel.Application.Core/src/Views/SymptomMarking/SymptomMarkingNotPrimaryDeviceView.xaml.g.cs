#pragma warning disable CS0105
#pragma warning restore CS1591
#pragma warning disable 0169
#pragma warning restore 0169
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Pelvitix.PellaRel.Application.Core;
using Pelvitix.PellaRel.Application.Core.Helpers;
using Pelvitix.PellaRel.Application.Core.Converters;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels;
using Pelvitix.PellaRel.Application.Core.Services;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.BaseClass;
namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking {
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views\\SymptomMarking\\SymptomMarkingNotPrimaryDeviceView.xaml")]
	public partial class SymptomMarkingNotPrimaryDeviceView : global::Microsoft.Maui.Controls.ContentPage {

		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(RootGrid))]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull(nameof(ScreenTitle))]
		private void InitializeComponent() {

			this.LoadFromXaml(typeof(SymptomMarkingNotPrimaryDeviceView));
			RootGrid = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::Microsoft.Maui.Controls.Grid>(this, "RootGrid");
			ScreenTitle = global::Microsoft.Maui.Controls.NameScopeExtensions.FindByName<global::Microsoft.Maui.Controls.VerticalStackLayout>(this, "ScreenTitle");
		}
	}
}
