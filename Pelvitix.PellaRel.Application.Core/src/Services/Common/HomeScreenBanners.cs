/*
 * Home screen banner kinds; UrgentMessage, value 0, is the default.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Common;

public enum HomeScreenBanners
{
	UrgentMessage,
	ImportantMessage,
	BatteryUnavailable,
	BatteryLeft
}
