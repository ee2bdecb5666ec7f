/*
 * Readies the start of sign-up: the constructor clears the four shared serial-number fields and
 * builds a command that runs a platform status check instead of navigating directly. The check
 * reports back through OnPlatformCheckCompleted, which alone decides whether to start account
 * creation and move to the clinic-location page. OnPageAppearing opens a timing action that
 * OnPageDisappearing closes, so the two must run in that order.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.SignUpSignIn
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using Prisatix.MAUI;
    using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
    using Pelvitix.PellaRel.Infrastructure.Platform.PlatformServices;
    using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;
    using Microsoft.Maui.Controls;
    using Serilog;

    /// <summary>
    /// Defines the <see cref="BeforeYouBeginViewModel" />.
    /// </summary>
    public class BeforeYouBeginViewModel : ViewModelBase
    {
        /// <summary>
        /// The action to capture the time duration the page was on display.
        /// </summary>
        private IAction pageAppearingAction;

        /// <summary>
        /// Defines the navigateToSignUpClinicLocation.
        /// </summary>
        private ICommand navigateToSignUpClinicLocation;

        /// <summary>
        /// Gets the logging instance.
        /// </summary>
        private static ILogger Logger => Log.Logger.ForContext(nameof(BeforeYouBeginViewModel), " ", false);

        /// <summary>
        /// Initializes a new instance of the <see cref="BeforeYouBeginViewModel"/> class.
        /// </summary>
        public BeforeYouBeginViewModel()
        {
            // These are static members of DeviceSerialNumberViewModel, so clearing them here drops
            // any serial parts still held from an earlier visit before a new sign-up begins.
            DeviceSerialNumberViewModel.Dsn1 = string.Empty;
            DeviceSerialNumberViewModel.Dsn2 = string.Empty;
            DeviceSerialNumberViewModel.Dsn3 = string.Empty;
            DeviceSerialNumberViewModel.Dsn4 = string.Empty;
            this.NavigateToSignUpClinicLocation = new Command(async () =>
            {
                Logger.Information("NavigateToSignUp - Executed");
                // The command only starts the check and hands over OnPlatformCheckCompleted as the
                // callback; any navigation happens there. The list given with it holds a single
                // status, DeviceNotCompatible.
                await this.PerformPlatformStatusCheckAsync(this.OnPlatformCheckCompleted, new List<PlatformCheckStatus> { PlatformCheckStatus.DeviceNotCompatible });
            });
        }

        /// <summary>
        /// Gets or sets the NavigateToSignUpClinicLocation.
        /// </summary>
        public ICommand NavigateToSignUpClinicLocation
        {
            get { return this.navigateToSignUpClinicLocation; }
            private set { this.navigateToSignUpClinicLocation = value; }
        }

        /// <summary>
        /// The OnPageAppearing.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        public override void OnPageAppearing(object sender, EventArgs e)
        {
            // The action is resolved and entered on every appearance, replacing the one kept from
            // the previous appearance.
            this.pageAppearingAction = ApplicationContainer.Resolve<IPrisatix>().EnterAction(nameof(BeforeYouBeginViewModel));
            base.OnPageAppearing(sender, e);
        }

        /// <summary>
        /// The OnPageDisappearing.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">e.</param>
        public override void OnPageDisappearing(object sender, EventArgs e)
        {
            base.OnPageDisappearing(sender, e);
            // The field is assigned only in OnPageAppearing, so this call needs an appearance to
            // have run first; otherwise the field is still null.
            this.pageAppearingAction.LeaveAction();
        }

        private async void OnPlatformCheckCompleted(PlatformCheckStatus status)
        {
            // Only these two statuses let sign-up go on; every other status just gets logged
            // below.
            if (status is PlatformCheckStatus.PLATFORM_CHECK_STATUS_SUCCESS or PlatformCheckStatus.PLATFORM_CHECK_STATUS_USER_FEEDBACK_PRESENT)
            {
                Logger.Information("SignUpClinicLocationViewModel redirection starts");

                // Account creation is started and the scan start time recorded before navigating,
                // so both are already set when the clinic-location page opens.
                this.v_PellaRelUser.StartAccountCreation();
                this.v_ApplicationService.SetPromiscuousScanStartTime();
                await this.v_NavigationService
                        .NavigateToAsync<SignInClinicLocationViewModel>(false);
            }
            else
            {
                Logger.Information("SignUpClinicLocationViewModel final status {status}", status);
            }
        }
    }
}
