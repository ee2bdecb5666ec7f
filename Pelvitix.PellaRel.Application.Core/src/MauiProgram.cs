using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Core;

/// <summary>
/// Builds the app; a phone's platform head calls CreateMauiApp.
/// </summary>
public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder();
        builder.UseMauiApp<App>();
        Microsoft.Maui.Controls.DependencyService.Register<ILocalize, CultureLocalize>();
        return builder.Build();
    }
}
