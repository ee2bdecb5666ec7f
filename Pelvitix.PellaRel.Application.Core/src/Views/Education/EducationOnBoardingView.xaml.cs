/*
 * Passes this view's EducationOnBoardingViewModel binding context to a child EducationCategoryView
 * found by name during construction, and on Android refreshes the view model's icon layout after
 * each size allocation.
 */
using Forms = Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Pelvitix.PellaRel.Application.Core.ViewModels.Education;

namespace Pelvitix.PellaRel.Application.Core.Views.Education;

public class EducationOnBoardingView : EducationCategoryView
{
    public EducationOnBoardingView()
    {
        EducationCategoryView? educationCategoryView = this.FindByName("educationCategoryView") as EducationCategoryView;
        EducationOnBoardingViewModel? viewModel = this.BindingContext as EducationOnBoardingViewModel;
        educationCategoryView!.BindingContext = viewModel;
    }

    protected override void OnSizeAllocated(double width, double height)
    {
        // The base size handling runs first, so RefreshIconLayout is called only after it.
        base.OnSizeAllocated(width, height);
        if (DeviceInfo.Platform == DevicePlatform.Android)
        {
            var vm = this.BindingContext as EducationOnBoardingViewModel;
            // A binding context of any other type, or none at all, skips the refresh.
            if (vm != null)
            {
                vm.RefreshIconLayout();
            }
        }
    }
}
