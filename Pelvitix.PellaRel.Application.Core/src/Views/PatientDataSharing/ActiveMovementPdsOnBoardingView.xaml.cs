using Pelvitix.PellaRel.Application.Core.Services.OnBoardingGuide;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.PatientDataSharing;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing
{
    public partial class ActiveMovementPdsOnBoardingView : ContentPage
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ActiveMovementPdsOnBoardingView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// On Android, executes the LinkLabelBounds() method of the view model to recalculate
        /// the link label layout for the allocated size.
        /// </summary>
        /// <param name="width">Width.</param>
        /// <param name="height">Height.</param>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // The link label layout is only recalculated on Android; other platforms keep their
            // layout untouched.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                // Skips quietly when no view model of this type is bound yet, since sizing can run
                // before the binding context is set.
                if (BindingContext is not ActiveMovementPdsOnBoardingViewModel viewModel)
                {
                    return;
                }

                viewModel.LinkLabelBounds();
            }
        }

        /// <summary>
        /// Get a information icon area
        /// </summary>
        public Rect GetInformationIconArea()
        {
            // The service gives only the on-screen position; width and height come from the button
            // itself, so the rectangle matches its current layout size.
            var info = ViewModelLocator.Resolve<IOnBoardingGuideService>().GetScreenCoordinates(this, OnboardingInfoButton);
            return new Rect(info.X, info.Y, OnboardingInfoButton.Width, OnboardingInfoButton.Height);
        }
    }
}
