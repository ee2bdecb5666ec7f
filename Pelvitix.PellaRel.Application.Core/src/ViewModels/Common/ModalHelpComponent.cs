/*
 * Help topics a modal can show. Renaming a member, including the one in capitals, changes what its
 * ToString returns.
 */
namespace Pelvitix.PellaRel.Application.Core.ViewModels.Common;

public enum ModalHelpComponent
{
    /// <summary>
    /// Value 0 is the default, meaning no help topic.
    /// </summary>
    none,
    cannot_connect_to_the_internet,
    bluetooth_is_off,
    notifications_are_off,
    please_keep_your_app_open_and_your_phone_or_tablet_within_3_feet_1_m_of_your_heart_device,
    phone_or_tablet_location_setting_is_off,
    app_location_setting_is_off,
    allow_the_app_to_run_in_the_background,
    turn_off_low_power_mode,
    force_quit_learn_more,
    bluetooth_sharing_permission_denied,
    ANDROID_10_LOCATION_SETTING_OFF,
    turn_off_low_data_mode
}
