using System.Runtime.CompilerServices;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.Maui.Controls;
using Pelvitix.PellaRel.Application.Core.Constants;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Application.Core.Views.Base;
using Pelvitix.PellaRel.Domain.ConfigurationDataProvider;
using Pelvitix.PellaRel.Domain.UserManagement.Helpers;
using Pelvitix.PellaRel.Infrastructure.Services;
using Pelvitix.PellaRel.Infrastructure.Services.Authentication;
using Pelvitix.PellaRel.Infrastructure.Services.Resource;
using Pelvitix.PellaRel.Infrastructure.Services.ResourceProvision.Contract;
using Microsoft.Maui;
using static Pelvitix.PellaRel.Application.Core.MauiProgram;
using IClinicalUserContext = Pelvitix.PellaRel.Domain.UserManagement.IClinicalUserContext;
using Pelvitix.PellaRel.Application.Core.Common.Logging;

namespace Pelvitix.PellaRel.Application.Core.Views.MyVitals;

public partial class BloodPressureManualEntryView : ContentPage
{
	/// <summary>
	/// Code-behind for the manual blood pressure entry page; the matching XAML supplies its layout,
	/// and this constructor takes no dependencies.
	/// </summary>
	public BloodPressureManualEntryView()
	{
		// Must run first in the constructor, before any named element is touched, because it
		// builds the XAML-declared controls and assigns their fields.
		InitializeComponent();
	}
}
