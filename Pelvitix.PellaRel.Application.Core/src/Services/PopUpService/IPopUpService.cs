/*
 * Pop-up contract. Pop-ups are created by PopUpNames with an optional parameter, a button callback
 * and an error code. They can be closed one at a time or all together, and the same service also
 * manages tool tips and onboarding views.
 */
using System;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.Services.Common;
using Pelvitix.PellaRel.Application.Core.Services.Navigation;
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Services.PopUpService;

public interface IPopUpService
{
    /// <summary>
    /// A settable EventHandler&lt;bool&gt; property rather than an event, so any caller holding the
    /// service can replace or clear all subscribers at once.
    /// </summary>
    EventHandler<bool> ModalsVisibilityChanged { get; set; }
    void ClosePopUp();
    void ClosePopUp(PopUpNames popUp);
    void GeneratePopUp(PopUpNames popUpName, object parameter = null, Action<PopupButtonId> popupAction = null, ErrorCodeContainer errorCode = null);
    bool IsCurrentPopUpIsAutoClosePopUp();
    bool IsPopUpVisible();
    void AddOrUpdateToolTip(ToolTip toolTip);
    bool DismissToolTip(ToolTip toolTip);
    PopUpNames GetCurrentPopup();
    void ClosePopUpFromPreviousPage();
    bool IsAnyPopUpVisible();
    void RemoveAllPopup();

    void GenerateOnBoarding(ContentView onBoardingView);
    OnBoardingControl GetCurrentOnboardingPopUp();
}
