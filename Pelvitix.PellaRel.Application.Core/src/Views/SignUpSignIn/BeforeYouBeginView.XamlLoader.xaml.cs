/*
 * Builds this page's content by loading its XAML at runtime, so InitializeComponent must run
 * before RootGrid or BeforeYouBeginLayout are used.
 */
#nullable disable
#pragma warning disable MAUIG2045
namespace Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn
{
	[global::Microsoft.Maui.Controls.Xaml.XamlFilePathAttribute("Views\\SignUpSignIn\\BeforeYouBeginView.xaml")]
	public partial class BeforeYouBeginView : global::Microsoft.Maui.Controls.ContentPage
	{
		/// <summary>
		/// MemberNotNull tells nullable analysis that RootGrid and BeforeYouBeginLayout are
		/// non-null once this method returns.
		/// </summary>
		[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Maui.Controls.SourceGen", "1.0.0.0")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("RootGrid")]
		[global::System.Diagnostics.CodeAnalysis.MemberNotNull("BeforeYouBeginLayout")]
		private void InitializeComponent()
		{
			global::Microsoft.Maui.Controls.Xaml.Extensions.LoadFromXaml(this, typeof(global::Pelvitix.PellaRel.Application.Core.Views.SignUpSignIn.BeforeYouBeginView));
		}
	}
}
