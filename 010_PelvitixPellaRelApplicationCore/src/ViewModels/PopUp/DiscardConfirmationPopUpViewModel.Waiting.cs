using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.PopUp
{
    /// <summary>
    /// The case of Discard whose screen is not in the build yet. This piece is left out of the
    /// build; the case moves back into Discard in DiscardConfirmationPopUpViewModel.cs when the
    /// edit-profile screen builds.
    /// </summary>
    public partial class DiscardConfirmationPopUpViewModel
    {
        private async Task Discard()
        {
            switch (_navigationDestination)
            {
                case NavigationDestination.EditProfileView:
                    await v_NavigationService.NavigateToAsync<EditProfileViewModel>();
                    break;
            }
        }
    }
}
