/*
 * Turns iOS UIView animation on while a page-sheet page is visible and off again when it
 * disappears, each time after the base view model handles the same lifecycle event; other
 * platforms get only the base behavior.
 */
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public class PageSheetViewModelBase : ViewModelBase
{
    /// <inheritdoc/>
    public override void OnPageAppearing(object sender, EventArgs e)
    {
        base.OnPageAppearing(sender, e);

        if(CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
        {
            ViewModelLocator.Resolve<IPlatformStateService>().EnableUIViewAnimation(true);
        }
    }

    /// <inheritdoc/>
    public override void OnPageDisappearing(object sender, EventArgs e)
    {
        base.OnPageDisappearing(sender, e);

        if(CrossPlatformService.GetMobilePlatform() == MobilePlatform.iOS)
        {
            // Mirrors the appearing step so the animation setting does not stay on after the sheet
            // goes away.
            ViewModelLocator.Resolve<IPlatformStateService>().EnableUIViewAnimation(false);
        }
    }
}
