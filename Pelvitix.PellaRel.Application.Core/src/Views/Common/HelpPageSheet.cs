/*
 * Empty base page whose protected constructor lets only subclasses create it.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Views.Common;

public class HelpPageSheet : ContentPage
{
	protected HelpPageSheet()
	{
	}
}
