/*
 * Builds the items of the navigation drawer from the feature configuration service and turns a tap
 * on one of them into navigation. SetNavigationMenuOptions must run before the drawer shows
 * anything: it maps each configured menu item to a NavigationDrawerItem with localized text, icon,
 * automation ids and a computed enabled state, then replaces NavigationListing in one assignment.
 * Items that need the network start from the last known reachability and are then rechecked in the
 * background, which can flip their IsEnabled later. The selection command casts the tapped item,
 * hides the menu and picks a destination by its MenuViewId, while IsBusy follows the popup
 * service's modal visibility.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Pelvitix.PellaRel.Application.Core.Localization;
using Pelvitix.PellaRel.Application.Core.ViewModels.Common;
using Pelvitix.PellaRel.Application.Core.Services.PopUpService;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Enums;
using Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models;
using Pelvitix.PellaRel.Infrastructure.Common.Enums;
using Pelvitix.PellaRel.Infrastructure.Common.Configuration;
using Microsoft.Maui.Controls;
using MenuItem = Pelvitix.PellaRel.Domain.Configuration.FeatureConfiguration.Models.MenuItem;
# nullable disable

namespace Pelvitix.PellaRel.Application.Core.ViewModels
{
    public class MasterMenuViewModel : ViewModelBase
    {
        private ObservableCollection<NavigationDrawerItem> _navigationItemCollection;
        /// <summary>
        /// Starts false, so items that need the network are disabled when first mapped until a
        /// reachability check completes; each check overwrites it, and items mapped afterwards
        /// start from the latest result.
        /// </summary>
        private bool _isNetworkReachable = false;
        /// <summary>
        /// Readonly and never assigned in the constructor, so it is always true and
        /// EnableAfterFirstTransmit can never disable an item here.
        /// </summary>
        private readonly bool isFirstTransmitCompleted = true;
        private bool _isMenuAccessible;
        private ICommand _navigationItemCommand;

        public MasterMenuViewModel()
        {
            _navigationItemCollection = new ObservableCollection<NavigationDrawerItem>();
            // The command parameter is expected to be the tapped NavigationDrawerItem; selMenuItem
            // casts it.
            SelectedMenuItemCommand = new Command(async id => await selMenuItem(id));
            // Keeps IsBusy in step with the popup service, so the menu shows as busy while a modal
            // is visible.
            v_PopUpService.ModalsVisibilityChanged += (_, value) => OnLoadingIndicatorVisibilityChanged(value);
        }

        /// <summary>
        /// OnLoadingIndicatorVisibilityChanged
        /// </summary>
        /// <param name="value"></param>
        private void OnLoadingIndicatorVisibilityChanged(bool value)
        {
            IsBusy = value;
        }

        /// <summary>
        /// SelectedMenuItemCommand
        /// </summary>
        public ICommand SelectedMenuItemCommand
        {
            get
            {
                return _navigationItemCommand;
            }

            // Assigned only once, in the constructor.
            private set
            {
                _navigationItemCommand = value;
            }
        }

        /// <summary>
        /// IsMenuAccessible
        /// </summary>
        public bool IsMenuAccessible
        {
            get { return _isMenuAccessible; }
            set
            {
                SetProperty(ref _isMenuAccessible, value);
            }
        }

        /// <summary>
        /// MenuItemCollection
        /// </summary>
        public ObservableCollection<NavigationDrawerItem> NavigationListing
        {
            get
            {
                return _navigationItemCollection;
            }
            set
            {
                // SetNavigationMenuOptions replaces the whole collection through this setter, so
                // bindings see a single change instead of one per added item.
                SetProperty(ref _navigationItemCollection, value);
            }
        }

        /// <summary>
        /// NavigationDrawerItem
        /// </summary>
        public class NavigationDrawerItem : NotifyPropertyChangedBase
        {         
            private string _itemText;
            private FeatureIdentifier _featureIdentifier;
            private string _iconResource;
            private bool _isEnabled = false;
            private string _imageAutomationId;
            private string _textAutomationId;

            /// <summary>
            /// ItemText - MenuItem text which will get displayed on UI.
            /// </summary>
            public string ItemText
            {
                get
                {
                    return _itemText;
                }
                set
                {
                    // This and the other plain setters raise no change notification. Only
                    // IsEnabled does, because it is the only value changed after the item is
                    // bound, by reachabilityCheck.
                    _itemText = value;
                }
            }

            /// <summary>
            /// MenuViewId - FeatureIdentifier for MenuItem.
            /// </summary>
            public FeatureIdentifier MenuViewId
            {
                get
                {
                    return _featureIdentifier;
                }
                set
                {
                    _featureIdentifier = value;

                }
            }

            /// <summary>
            /// IconResource - ResourceName of the image attached to the MenuItem.
            /// </summary>
            public string IconResource
            {
                get
                {
                    return _iconResource;
                }
                set
                {
                    _iconResource = value;
                }
            }

            /// <summary>
            /// IsEnabled - MenuItem Enablity.
            /// This would be true unless menu item is disabled.
            /// </summary>
            public bool IsEnabled 
            {
                get=>_isEnabled;
                // Notifies the UI because the background reachability check may change this after
                // the item is shown.
                set => SetProperty(ref _isEnabled, value);
            }

            /// <summary>
            /// ImageAutomationId - AutomationId for the Menu Icon which will be used to launch particular MenuItem.
            /// </summary>
            public string ImageAutomationId
            {
                get => _imageAutomationId;
                set => _imageAutomationId = value;
            }

            /// <summary>
            /// TextAutomationId - AutomationId for the Menu text which will be used to launch particular MenuItem.
            /// </summary>
            public string TextAutomationId
            {
                get => _textAutomationId;
                set => _textAutomationId = value;
            }
        }

        /// <summary>
        /// SetNavigationMenuOption
        /// </summary>
        /// <param name="menuConfiguration"></param>
        public void SetNavigationMenuOptions(MenuContexts menuConfiguration)
        {
            // The service is resolved here through ViewModelLocator, while
            // GetFlexConfigurationParameters uses v_FeatureConfigurationService. The items come
            // back already filtered for the given menu context.
            var flexConfigurationParameters = GetFlexConfigurationParameters();
            var menuItems = ViewModelLocator
                .Resolve<IFeatureConfigurationService>()
                .GetMenuItems(flexConfigurationParameters, menuConfiguration);

            // Built off to the side and assigned at the end, so the bound list never shows a
            // partly filled menu.
            var newNavigationMenu = new ObservableCollection<NavigationDrawerItem>();
            foreach (var menuItem in menuItems)
            {
                newNavigationMenu.Add(MapMenuItemToNavigationDrawerItem(menuItem));
            }

            NavigationListing = newNavigationMenu;
        }

        public void SetAccessibility_MenuItems(bool value)
        {
            IsMenuAccessible = value;
        }
        /// <summary>
        /// Supplies the configuration parameters that decide which menu items the service returns.
        /// </summary>
        internal FlexConfigurationParameters GetFlexConfigurationParameters()
        {
            return v_FeatureConfigurationService.GetFeatureConfigurationParameters();
        }

        private async Task reachabilityCheck(NavigationDrawerItem navigationDrawerItem)
        {
            // Runs on a thread-pool task started by MapMenuItemToNavigationDrawerItem, so the
            // result is stored here and the property change is marshalled to the main thread
            // before it reaches the bound UI.
            _isNetworkReachable = await IsRemoteNetworkReachable();
            v_CrossPlatformService.InvokeOnMainThread(() =>
            {
                navigationDrawerItem.IsEnabled = _isNetworkReachable;
            });
        }

        private NavigationDrawerItem MapMenuItemToNavigationDrawerItem(MenuItem menuItem)
        {
            var imageAutomationId = menuItem.IconPath;
            // Keeps the text before the first dot. For example, "home.png" becomes "home", and a
            // path without a dot is kept whole.
            imageAutomationId = imageAutomationId.Split('.')[0];

            var textAutomationId = menuItem.TextKey;
            // Only these two keys get a lower-case first letter. Every other TextKey is used
            // unchanged as the text automation id.
            switch (textAutomationId)
            {
                case "FeatureLabel":
                    textAutomationId = "featureLabel";
                    break;
                case "OtherFeatureLabel":
                    textAutomationId = "otherFeatureLabel";
                    break;
            }

            // An item is enabled only if (it needs no network, or the network was last seen
            // reachable) and (it does not wait for the first transmit, or that transmit is done).
            // For example, IsActiveNetworkNeeded true with _isNetworkReachable false gives false
            // until reachabilityCheck sets it.
            var menuDrawerItem = new NavigationDrawerItem()
            {
                ItemText = menuItem.TextKey.Localize(),
                IconResource = menuItem.IconPath,
                MenuViewId = menuItem.ID,
                IsEnabled = (((menuItem.IsActiveNetworkNeeded && _isNetworkReachable) || !menuItem.IsActiveNetworkNeeded)
                                && (isFirstTransmitCompleted && menuItem.EnableAfterFirstTransmit || !menuItem.EnableAfterFirstTransmit)),
                ImageAutomationId = imageAutomationId,
                TextAutomationId = textAutomationId
            };

            // Fire-and-forget: the item is returned at once, and every network-dependent item
            // starts its own check, whose result later sets its IsEnabled.
            if (menuItem.IsActiveNetworkNeeded)
                Task.Run(async () => { await reachabilityCheck(menuDrawerItem); });

            return menuDrawerItem;
        }

        private async Task selMenuItem(object id)
        {
            // A null parameter passes the cast and is rejected below. Any object that is not a
            // NavigationDrawerItem makes the cast throw.
            var navigationItem = (NavigationDrawerItem)id;
            if (navigationItem is not null && v_NavigationService is not null
                && navigationItem.IsEnabled)
            {
                // The menu is hidden before the destination is chosen, so it is hidden even for
                // identifiers that lead nowhere.
                v_NavigationService.HideMenu(true);
                switch (navigationItem.MenuViewId)
                {
                    case FeatureIdentifier.MyProfile:
                        await v_NavigationService.NavigateToAsync<ViewModels.MyProfile.MyProfileViewModel>();
                        break;

                    case FeatureIdentifier.SettingsView:
                        // Only Settings receives the feature identifier as a navigation parameter.
                        await v_NavigationService.NavigateToAsync<ViewModels.Settings.SettingsViewModel>(navigationItem.MenuViewId);
                        break;

                    case FeatureIdentifier.AboutView:
                        await v_NavigationService.NavigateToAsync<ViewModels.About.AboutViewModel>();                         
                        break;

                    case FeatureIdentifier.HelpView:
                        await v_NavigationService.NavigateToAsync<ViewModels.Help.HelpViewModel>();
                        break;

                    case FeatureIdentifier.HomeView:
                        // Home is shown by switching the main tab rather than by pushing a page.
                        v_NavigationService.SelectTabItem(Pelvitix.PellaRel.Application.Core.ViewModels.Tabs.MainTabbedPageTab.Home);
                        break;

                    // Identifiers without a case do nothing beyond hiding the menu.
                    default:
                        break;
                }
            }
        }
    }
}
