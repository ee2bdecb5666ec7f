namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;
/// <summary>
/// HTM - Patient Data Sharing View
/// </summary>
public partial class HeartRatePDSView : ContentPage
{
	#region Constructor
	/// <summary>
	/// HTM PDS View constructor 
	/// </summary>
	public HeartRatePDSView(PatientDataSharingPageViewModel viewModel)
	{
		InitializeComponent();
		// Assigned after InitializeComponent so XAML bindings resolve against this view model once
		// elements exist.
		BindingContext = viewModel;
	}
	#endregion
}
