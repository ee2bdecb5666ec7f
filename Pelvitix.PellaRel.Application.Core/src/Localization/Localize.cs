using Pelvitix.PellaRel.Infrastructure.Utilities.DependencyService;

namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// Prepares the app's localized texts from the platform's localization service.
/// </summary>
public class Localize
{
    private readonly ILocalize localize;

    public Localize(ILocalize localize)
    {
        this.localize = localize ?? throw new ArgumentNullException(nameof(localize));
    }

    /// <summary>
    /// Makes the platform's culture the app's culture (<see cref="Localizer.CurrentCultureInfo"/>
    /// and the threads' cultures). The texts themselves are embedded resources: nothing is loaded.
    /// </summary>
    public Task InitialializeLocalizedTexts()
    {
        var culture = localize.GetCurrentCultureInfo();
        Localizer.CurrentCultureInfo = culture;
        localize.SetLocale(culture);
        return Task.CompletedTask;
    }
}
