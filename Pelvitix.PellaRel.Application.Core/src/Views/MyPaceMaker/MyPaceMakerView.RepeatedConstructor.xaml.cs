/*
 * Gives the partial MyPaceMakerView page a parameterless constructor that runs no code.
 */
using Pelvitix.PellaRel.Application.Core.ViewModels.MyPaceMaker;

namespace Pelvitix.PellaRel.Application.Core.Views.MyPaceMaker;

public partial class MyPaceMakerView : ContentPage
{
	public MyPaceMakerView()
	{
	}
}
