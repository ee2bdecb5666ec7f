using System;
using Microsoft.Maui.Devices;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    /// <summary>
    /// Transmission log onboarding view
    /// </summary>
    public class TransmissionsLogOnBoardingView : TransmissionLogView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TransmissionsLogOnBoardingView"/> class
        /// </summary>
        public TransmissionsLogOnBoardingView()
        {
            // Moving to the previous month only locks month changes, so the walkthrough stays on
            // the fixed sample month.
            Action showPreviousAction = () =>
                   {
                       DisableMonthChange(true);
                   };
            // The fixed sample date keeps the onboarding content the same whatever the real date
            // is.
            SetCurrentDate(new DateTime(2021, 3, 10),showPreviousAction);
        }

        /// <summary>
        /// This API is a Maui internal API,This API help to provide update on Width and Height
        /// </summary>
        /// <param name="width">Width parameter</param>
        /// <param name="height">Height parameter</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // The refresh is skipped when the binding context is any other type or null.
                if (this.BindingContext is TransmissionsLogOnBoardingViewModel vm)
                {
                    vm.EnableDisableInteraction();
                }
            }
        }

        /// <summary>
        /// This API is a Maui internal API,This API help to provide update on Width and Height
        /// </summary>
        /// <param name="width">Width parameter</param>
        /// <param name="height">Height parameter</param>
        /// <param name="marker">Overload marker parameter</param>
        protected override void OnSizeAllocated(double width, double height,int marker)
        {
            // This overload calls the two-argument base, not a three-argument one, so the base
            // sizing runs the same way on every platform.
            base.OnSizeAllocated(width, height);
            // Non-Android platforms refresh interaction here, while Android refreshes in the
            // two-argument overload, so each platform updates once per path.
            if (DeviceInfo.Platform != DevicePlatform.Android)
            {
                if (this.BindingContext is TransmissionsLogOnBoardingViewModel vm)
                {
                    vm.EnableDisableInteraction();
                }
            }
        }
    }
}
