/*
 * Builds the list of settings entries for one menu context and rebuilds it when the user's symptom
 * marking status changes. InitializeAsync takes a feature identifier from the navigation data.
 * UpdateSettingsScreen then gets the enabled submenu items of the matching settings card menu,
 * turns each into a SettingsOptionsInfo with localized text and an icon for the text direction,
 * and swaps the bound collection on the main thread. A subscription set up in the constructor
 * reruns that rebuild when the status differs from the cached one, and Dispose ends it. Selecting
 * an item routes to a screen by its feature identifier.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyProfile;
using Pelvitix.PellaRel.Application.Core.ViewModels.MyVitals;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models;
using Pelvitix.PellaRel.Domain.UserManagement;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Microsoft.Maui.Controls;
using Serilog;
using Serilog.Context;

namespace Pelvitix.PellaRel.Application.Core.ViewModels.Settings;

/// <summary>
///     View model for the settings screen
/// </summary>
public class SettingsViewModel : ViewModelBase
{
    /// <summary>
    /// Fetched once in the constructor and reused for every menu lookup in SettingsListForUsers.
    /// </summary>
    private readonly FlexConfigurationParameters _flexFeatureConfigurationParameters;
    /// <summary>
    /// Handle for the account state subscription; released in Dispose only when disposing is true.
    /// </summary>
    private readonly IDisposable _subscription;

    /// <summary>
    /// Set only by InitializeAsync; SettingsListForUsers compares menu IDs against it to choose
    /// which submenu to show.
    /// </summary>
    private FeatureIdentifier _menuContext;
    private bool _isDisposed;
    /// <summary>
    /// Cached status, so account events only trigger a rebuild when the value really changes; it
    /// also decides whether the symptom marking entry is listed and which subtext it gets.
    /// </summary>
    private SymptomMarkingStatus _symptomMarkingStatus;

    /// <summary>
    ///     Navigate to Vitals Screen Command
    /// </summary>
    public ICommand VitalsNavigationCommand
    {
        get
        {
            // A new Command is built on every read. Its parameter is expected to be a
            // SettingsOptionsInfo, and the handler routes by that item's FeatureId, not only to
            // vitals.
            return new Command(async obj => await OnSettingsOptionsItemSelect(obj));
        }
    }

    /// <summary>
    ///     Navigate to Message Preference screen Command.
    /// </summary>
    public ICommand MessagePreferenceNavigationCommand => new Command(MessagePreferenceNavigation);

    /// <summary>
    ///     Gets the collection of settings options.
    /// </summary>
    public ObservableCollection<SettingsOptionsInfo> SettingsOptions
    {
        get
        {
            return _settingsOptions;
        }
        set
        {
            SetProperty(ref _settingsOptions, value);
        }
    }

    private ObservableCollection<SettingsOptionsInfo> _settingsOptions = new ObservableCollection<SettingsOptionsInfo>();
    /// <summary>
    /// Each access builds a contextual logger from the global Serilog logger, using the declaring
    /// type's full name as the property name.
    /// </summary>
    private static Serilog.ILogger logger => Log.Logger.ForContext(MethodBase.GetCurrentMethod().ReflectedType?.FullName, "");

    /// <summary>
    ///     Constructor initializes settings option collection as empty.
    /// </summary>
    public SettingsViewModel()
    {
        // Uses services from the base class, so they must be ready before this constructor runs.
        _flexFeatureConfigurationParameters = v_FeatureConfigurationService.GetFeatureConfigurationParameters();

        //updating the symptom marking user state from the pellarel user.
        _symptomMarkingStatus =
            v_PellaRelUser.UserAccountState.SymptomMarking;

        // Every state update is passed to UpdateUserDetails for as long as the subscription lives.
        _subscription = v_PellaRelUser.UserAccountStateChangeUpdates.AsObservable().Subscribe(UpdateUserDetails);
    }

    /// <summary>
    ///     Called when the view model is initializing.
    /// </summary>
    /// <param name="navigationData">The navigation data.</param>
    public override Task InitializeAsync(object navigationData)
    {
        // Navigation data of any other type leaves the menu context and the list unchanged.
        if (navigationData is FeatureIdentifier data)
        {
            _menuContext = data;
            UpdateSettingsScreen();
        }

        return base.InitializeAsync(navigationData);
    }

    private async Task OnSettingsOptionsItemSelect(object obj)
    {
        // A direct cast, so a parameter of another type throws here, while null passes the cast
        // and returns on the next line.
        var selectedSetting = (SettingsOptionsInfo)obj;
        if (selectedSetting == null || v_NavigationService == null) return;

        switch (selectedSetting.FeatureId)
        {
            // VitalSigns opens message preferences, the same screen as
            // MessagePreferenceNavigationCommand.
            case FeatureIdentifier.VitalSigns:
                MessagePreferenceNavigation();
                break;
            case FeatureIdentifier.VitalsScreen:
                await v_NavigationService.NavigateToAsync<VitalsSettingsViewModel>();
                break;
            case FeatureIdentifier.SymptomMarkingOption:
            {
                // Reads the live account state rather than the cached field. Pending opens the
                // primary device screen, and any other status opens the not-primary screen.
                if (v_PellaRelUser.UserAccountState.SymptomMarking == SymptomMarkingStatus.Pending)
                    await v_NavigationService.NavigateToAsync<SymptomMarkingPrimaryDeviceViewModel>();
                else
                    await v_NavigationService.NavigateToAsync<SymptomMarkingNotPrimaryDeviceViewModel>();

                break;
            }
        }
    }

    private void MessagePreferenceNavigation()
    {
        // The returned task is not awaited, so this method returns before navigation completes.
        v_NavigationService.NavigateToAsync<MessagePreferencesViewModel>();
    }

    private void UpdateSettingsScreen()
    {
        try
        {
            // The menu context used here is always SettingsCard.
            var settingsListForUsers = SettingsListForUsers(MenuContexts.SettingsCard);
            if (settingsListForUsers != null)
            {
                var updatedSettingsOptions = new ObservableCollection<SettingsOptionsInfo>();
                foreach (var item in settingsListForUsers)
                {
                    // Every item is kept except the symptom marking entry while the status is
                    // Active. For example, with Active, the items [VitalsScreen,
                    // SymptomMarkingOption] become [VitalsScreen].
                    if (item.ID != FeatureIdentifier.SymptomMarkingOption ||
                        _symptomMarkingStatus != SymptomMarkingStatus.Active) updatedSettingsOptions.Add(SetSettingsOptionInfo(item));
                }

                // Can run from the subscription callback, so the bound collection is replaced on
                // the main thread.
                v_CrossPlatformService.InvokeOnMainThread(() =>
                {
                    // Empties the old collection before the new one takes its place.
                    if (SettingsOptions != null) SettingsOptions.Clear();
                    SettingsOptions = updatedSettingsOptions;
                });
            }
        }
        catch (Exception ex)
        {
            // Any failure is logged and swallowed, and the list shown before stays as it was.
            logger.Error(ex,AppResources.SettingsViewModelUpdateSettingsException);
        }
    }

    private SettingsOptionsInfo SetSettingsOptionInfo(Domain.Configuration.FeatureConfiguration.Models.MenuItem settingsItem)
    {
        var settingMenuId = settingsItem.ID;
        var settingIconPath = GetSettingsItemIconPath(settingsItem);
        // These default to empty, so an item without a text key gets empty text and an empty
        // automation ID.
        var settingText = string.Empty;
        var settingSubText = string.Empty;
        var settingsTextAutomationId = string.Empty;
        var settingsSubTextAutomationId = string.Empty;

        if (!string.IsNullOrEmpty(settingsItem.TextKey))
        {
            settingText = settingsItem.TextKey.Localize();
            settingsTextAutomationId = settingsItem.TextKey;
        }

        if (!string.IsNullOrEmpty(settingsItem.SubTextKey))
        {
            // The symptom marking subtext depends on the cached status. Pending shows the item's
            // own subtext, JustFixed shows the off text, and any other status, such as Active,
            // leaves it empty, which hides the subtext.
            if (settingMenuId == FeatureIdentifier.SymptomMarkingOption)
            {
                if (_symptomMarkingStatus == SymptomMarkingStatus.Pending)
                {
                    settingSubText = settingsItem.SubTextKey.Localize();
                    settingsSubTextAutomationId = settingsItem.SubTextKey;
                }
                else if (_symptomMarkingStatus == SymptomMarkingStatus.JustFixed)
                {
                    // The resource value is passed through Localize again, and the same value
                    // becomes the automation ID.
                    settingSubText = AppResources.SettingsPageOffText.Localize();
                    settingsSubTextAutomationId = AppResources.SettingsPageOffText;
                }
            }
            else
            {
                settingSubText = settingsItem.SubTextKey.Localize();
                settingsSubTextAutomationId = settingsItem.SubTextKey;

            }
        }
       

        // The subtext is visible only when some subtext text was set above.
        return new SettingsOptionsInfo
        {
            FeatureId = settingMenuId,
            IconResource = settingIconPath,
            Text = settingText,
            SubText = settingSubText,
            IsSubTextVisible = !string.IsNullOrEmpty(settingSubText),
            SettingsTextAutomationId = settingsTextAutomationId,
            SettingsSubTextAutomationId = settingsSubTextAutomationId
        };
    }

    /// <summary>
    ///     Gets the list of settings for the users based on the features enabled
    /// </summary>
    /// <returns>List of settings.</returns>
    public List<Domain.Configuration.FeatureConfiguration.Models.MenuItem> SettingsListForUsers(MenuContexts menuContexts)
    {
        // Holds at most one entry, because the loop stops at the first matching menu.
        var subMenus = new Dictionary<FeatureIdentifier, List<Domain.Configuration.FeatureConfiguration.Models.MenuItem>>();
        var getMenuItems = v_FeatureConfigurationService.GetMenuItems(_flexFeatureConfigurationParameters, menuContexts);

        // Only the first menu whose ID equals the menu context and that has submenus counts. If
        // none of its submenu items is enabled, the loop stops and the result is an empty list.
        foreach (var menu in getMenuItems)
            if (menu.ID == _menuContext && menu.SubmenuItems != null)
            {
                var submenu = v_FeatureConfigurationService.GetEnabledSubMenuItems(menu.SubmenuItems);

                if (submenu.Count == 0) break;

                subMenus.Add(menu.ID, submenu);
                break;
            }

        // Flattens the single submenu and sorts it by ascending DisplayIndex. With no match, the
        // result is an empty list, not null.
        return subMenus.SelectMany(x => x.Value).OrderBy(y => y.DisplayIndex).ToList();
    }

    private string GetSettingsItemIconPath(Domain.Configuration
      .FeatureConfiguration.Models.MenuItem settingsItem)
    {
        var iconPath = string.Empty;

        // Right-to-left languages use RTLIconPath, and all others use IconPath.
        if (IsRightToLeftLanguageSelected)
            iconPath = settingsItem.RTLIconPath;
        else
            iconPath = settingsItem.IconPath;

        return iconPath;
    }

    private void UpdateUserDetails(UserAccountStateChangeEvent value)
    {
        // Saving the symptom marking status to refresh the screen data when this status changes
        if (_symptomMarkingStatus != value.SymptomMarking)
        {
            _symptomMarkingStatus = value.SymptomMarking;
            UpdateSettingsScreen();
        }
    }

    /// <summary>
    ///     Called when disposing.
    /// </summary>
    /// <param name="disposing">True for disposing.</param>
    protected override void Dispose(bool disposing)
    {
        // Guards against a second call, so the subscription and the base class are disposed only
        // once.
        if (_isDisposed) return;
        if (disposing) _subscription.Dispose();
        _isDisposed = true;
        base.Dispose(disposing);
    }

    /// <summary>
    ///     Model representing the settings options list item.
    /// </summary>
    public class SettingsOptionsInfo
    {
        /// <summary>
        /// Plain data holder with no base type that raises no change notifications. Changing its
        /// values after the list is built does not update views bound to it, and a list rebuild is
        /// needed instead.
        /// </summary>
        private FeatureIdentifier _featureId;
        private string _text;
        private string _subText;
        private string _iconResource;
        private bool _isSubTextVisible;
        /// <summary>
        /// The automation IDs hold the untranslated resource keys, so they do not change with the
        /// selected language.
        /// </summary>
        private string _settingsTextAutomationId;
        private string _settingsSubTextAutomationId;
        public FeatureIdentifier FeatureId
        {
            get => _featureId;
            set
            {
                _featureId = value;
            }
        }
        public string Text
        {
            get => _text;
            set
            {
                _text = value;
            }
        }
        public string SubText
        {
            get => _subText;
            set
            {
                _subText = value;
            }
        }
        public string IconResource
        {
            get => _iconResource;
            set
            {
                _iconResource = value;
            }
        }
        public bool IsSubTextVisible
        {
            get => _isSubTextVisible;
            set
            {
                _isSubTextVisible = value;
            }
        }
        public string SettingsTextAutomationId
        {
            get => _settingsTextAutomationId;
            set
            {
                _settingsTextAutomationId = value;
            }
        }

        public string SettingsSubTextAutomationId
        {
            get => _settingsSubTextAutomationId;
            set
            {
                _settingsSubTextAutomationId = value;
            }
        }
    }
}
