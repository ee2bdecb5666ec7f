/*
 * Makes a MAUI tabbed page (CustomTabbedPage) on Android use its bottom navigation bar for tab
 * badges, a line under the selected tab, content descriptions for the tab icons and a
 * half-transparent overlay while a popup is shown. ConnectHandler finds the BottomNavigationView
 * by reflection on TabbedPage, hides the ViewPager2 and registers a one-shot pre-draw listener, so
 * that the first indicator drawing happens once the bar has its laid-out size. After that,
 * CurrentPageChanged and the three mapped badge and popup properties redraw the indicator, badges
 * and descriptions. IsTabsAutomationIdSet is shared state: ShowHideBadge clears it, and
 * FindAndSetTabsContentDescription sets it once at least one tab icon has been described.
 */
using Android.Content;
using Android.Graphics.Drawables;
using AndroidX.ViewPager2.Widget;
using Google.Android.Material.Badge;
using Google.Android.Material.BottomNavigation;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Compatibility;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using System.Globalization;
using System.Reflection;
using ColorExtensions = Microsoft.Maui.Controls.Compatibility.Platform.Android.ColorExtensions;
using Android.Views;
using Android.Runtime;
using Serilog;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Google.Android.Material.Navigation;

namespace Pelvitix.PellaRel.Application.Droid.Handlers
{
    /// <summary>
    /// Custom Tabbed Page Handler
    /// </summary>
    public class CustomTabbedPageHandler : TabbedViewHandler
    {
        /// <summary>
        /// Gets a value indicating whether gets or sets a value indicating whether is first appearance.
        /// </summary>
        public bool IsFirstAppearance { get; private set; } = true;

        /// <summary>
        /// Gets a value indicating whether gets or sets a value indicating whether is tab overlay view visible.
        /// </summary>
        public bool IsTabOverlayViewVisible { get; private set; }

        /// <summary>
        /// Gets a value indicating whether gets or sets a value indicating whether is tab automation id set.
        /// </summary>
        public bool IsTabsAutomationIdSet { get; private set; }

        /// <summary>
        /// Gets gets or sets tab overlay view.
        /// </summary>
        public Android.Views.View? TabOverlayView { get; private set; }

        /// <summary>
        /// Gets bottom navigation view of customTabPage on Android
        /// </summary>
        public BottomNavigationView? BottomNavigationView { get; private set; }

        /// <summary>
        /// Set in ConnectHandler and cleared in DisconnectHandler; the event handlers and mappers
        /// dereference it without checks, so they rely on running while the handler is connected.
        /// </summary>
        private CustomTabbedPage? _customTabbedPage;
        /// <summary>
        /// Kept as a field so DisconnectHandler can remove the same listener instance it
        /// registered.
        /// </summary>
        private PreDrawListener? _preDrawListener;
        private ViewPager2? _pageControl;

        /// <summary>
        /// Built on the base TabbedViewHandler Mapper, so the standard tab mappings still run; it
        /// adds three properties whose changes update badges, descriptions and the overlay.
        /// </summary>
        private static readonly PropertyMapper<CustomTabbedPage, CustomTabbedPageHandler> CustomTabbedPageMapper = new(Mapper)
        {
            { nameof(CustomTabbedPage.IsHomeBadgeVisible), HomeBadgeVisibilityChanged },
            { nameof(CustomTabbedPage.IsDashboardBadgeVisible), DashboardBadgeVisibilityChanged },
            { nameof(CustomTabbedPage.IsPopupVisible), PopupVisibilityChanged },
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="CustomTabbedPageHandler"/> class.
        /// </summary>
        public CustomTabbedPageHandler() : base(CustomTabbedPageMapper) { }

        /// <summary>
        /// Create a Android View for the CustomTabbedPage and add an overlay View used for blurring effect of CustomTabbedPage.
        /// </summary>
        /// <param name="platformView">Individual Tab Item for CustomTabPage</param>
        protected override void ConnectHandler(Android.Views.View platformView)
        {
            base.ConnectHandler(platformView);
            // The overlay is created here but only attached to the bar by PopupVisibilityChanged;
            // being clickable, it takes the touches meant for the tabs while attached.
            TabOverlayView = new Android.Views.View(Context);
            TabOverlayView.Alpha = 0.5f;
            TabOverlayView.Clickable = true;
            TabOverlayView.SetBackgroundColor(Android.Graphics.Color.White);
            TabOverlayView.LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent);
            _customTabbedPage = VirtualView as CustomTabbedPage;
            _pageControl = PlatformView as ViewPager2;
            BottomNavigationView = FindBottomNavigationView(_customTabbedPage);
            _preDrawListener = new PreDrawListener(BottomNavigationView, OnBottomNavigationViewAppeared);
            // Each later page change re-syncs the pager and redraws the indicator.
            _customTabbedPage.CurrentPageChanged += CustomTabbedView_CurrentPageChanged;
            // Swiping is turned off and the pager is hidden, so pages change only through
            // SetCurrentItem calls made from the current-page handlers.
            _pageControl.UserInputEnabled = false;
            _pageControl.Visibility = Android.Views.ViewStates.Gone;

            var container = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity?
                .FindViewById<AndroidX.Fragment.App.FragmentContainerView>(
                    Resource.Id.navigationlayout_bottomtabs);

            if (container is not null)
            {
                // RightToLeft and LeftToRight map directly; any other FlowDirection (such as
                // MatchParent) falls back to the locale's direction.
                if (_customTabbedPage.FlowDirection == FlowDirection.RightToLeft)
                {
                    container.LayoutDirection = Android.Views.LayoutDirection.Rtl;
                }
                else if (_customTabbedPage.FlowDirection == FlowDirection.LeftToRight)
                {
                    container.LayoutDirection = Android.Views.LayoutDirection.Ltr;
                }
                else
                {
                    container.LayoutDirection = Android.Views.LayoutDirection.Locale;
                }
            }

            // The listener fires before the bar's next draw, when Width and Height are known;
            // DrawSelectedTabIndicatorLine divides by them.
            BottomNavigationView?.ViewTreeObserver?.AddOnPreDrawListener(_preDrawListener);
        }

        /// <summary>
        /// Disconnect Handler.
        /// </summary>
        /// <param name="platformView">platformView.</param>
        protected override void DisconnectHandler(Android.Views.View platformView)
        {
            // The listener is removed before BottomNavigationView is nulled, because removal goes
            // through that view's observer.
            BottomNavigationView?.ViewTreeObserver?.RemoveOnPreDrawListener(_preDrawListener);
            _customTabbedPage.CurrentPageChanged -= CustomTabbedView_CurrentPageChanged;
            _customTabbedPage = null;
            _pageControl = null;
            BottomNavigationView = null;
            base.DisconnectHandler(platformView);
        }

        private static void HomeBadgeVisibilityChanged(CustomTabbedPageHandler tabbedPageHandler, CustomTabbedPage tabbedPage)
        {
            // Runs ShowHideBadge before the description pass; ShowHideBadge clears
            // IsTabsAutomationIdSet so the next pass rewrites the icon descriptions with or
            // without the badge suffix.
            tabbedPageHandler.ShowHideBadge(0);
            tabbedPageHandler.FindAndSetTabsContentDescription(tabbedPageHandler.BottomNavigationView);
        }

        private static void DashboardBadgeVisibilityChanged(CustomTabbedPageHandler tabbedPageHandler, CustomTabbedPage tabbedPage)
        {
            tabbedPageHandler.ShowHideBadge(1);
            tabbedPageHandler.FindAndSetTabsContentDescription(tabbedPageHandler.BottomNavigationView);
        }

        private static void PopupVisibilityChanged(CustomTabbedPageHandler tabbedPageHandler, CustomTabbedPage tabbedPage)
        {
            // The IsTabOverlayViewVisible flag keeps the overlay from being added twice or removed
            // when not attached; a repeated value changes nothing.
            if (tabbedPage.IsPopupVisible && !tabbedPageHandler.IsTabOverlayViewVisible)
            {
                tabbedPageHandler.BottomNavigationView.AddView(tabbedPageHandler.TabOverlayView);
                tabbedPageHandler.IsTabOverlayViewVisible = true;
            }
            else if (!tabbedPage.IsPopupVisible && tabbedPageHandler.IsTabOverlayViewVisible)
            {
                tabbedPageHandler.BottomNavigationView.RemoveView(tabbedPageHandler.TabOverlayView);
                tabbedPageHandler.IsTabOverlayViewVisible = false;
            }

            // The indicator background is then reapplied for the current tab, but only when that
            // tab's menu item is the selected one.
            var index = TabbedPage.GetIndex(tabbedPage.CurrentPage);
            var currentItem = tabbedPageHandler.BottomNavigationView.Menu.GetItem(index);

            if (tabbedPageHandler.BottomNavigationView.SelectedItemId == currentItem.ItemId)
            {
                tabbedPageHandler.DrawSelectedTabIndicatorLine(currentItem);
            }
        }

        /// <summary>
        /// Called once by PreDrawListener. It syncs the pager to the current page, draws the
        /// indicator and sets the first content descriptions.
        /// </summary>
        private void OnBottomNavigationViewAppeared()
        {
            var index = TabbedPage.GetIndex(_customTabbedPage.CurrentPage);
            _pageControl.SetCurrentItem(index, false);
            var currentItem = BottomNavigationView.Menu.GetItem(index);
            if (BottomNavigationView.SelectedItemId == currentItem.ItemId)
            {
                DrawSelectedTabIndicatorLine(currentItem);
            }

            FindAndSetTabsContentDescription(BottomNavigationView);
        }

        /// <summary>
        /// Keeps the hidden pager and the bar's indicator in step with CurrentPage; content
        /// descriptions are left alone here.
        /// </summary>
        private void CustomTabbedView_CurrentPageChanged(object? sender, EventArgs e)
        {
            var index = TabbedPage.GetIndex(_customTabbedPage.CurrentPage);
            _pageControl.SetCurrentItem(index, false);
            var currentItem = BottomNavigationView.Menu.GetItem(index);
            if (BottomNavigationView.SelectedItemId == currentItem.ItemId)
            {
                DrawSelectedTabIndicatorLine(currentItem);
            }
        }

        /// <summary>
        /// Replaces the bar's background with two layers: a rectangle in BarBackgroundColor and a
        /// line in SelectedTabColor, inset horizontally so the line spans the middle half of the
        /// selected tab's slot.
        /// </summary>
        private void DrawSelectedTabIndicatorLine(Android.Views.IMenuItem item)
        {
            var selectedTabIndicatorLineHeight = 8;

            // 5Px
            var selectedTabIndicatorLineWidth = 5;

            // Used as a negative top inset, so the line layer's bounds reach above the view by
            // this amount. GradientDrawable draws a line shape through the vertical centre of its
            // bounds. For Height 168 the bounds run from -160 to 168, so the line sits 4 px below
            // the top edge.
            var yposFromBottom = BottomNavigationView.Height - selectedTabIndicatorLineHeight;

            // Example: Width 1080 and 3 children give 360 per tab. For ItemId 1 the left offset is
            // 360 and the right offset is 360 × (3 − 2) = 360. Each side then gets 360/4 = 90
            // more, so both insets are 450 and the line covers pixels 450 to 630.
            int widthPerEachTab = BottomNavigationView.Width / _customTabbedPage.Children.Count;
            // The menu item's ItemId is used as the tab's position from the left.
            int leftPositionOfSelectedTab = item.ItemId * widthPerEachTab;
            int rightPositionOfSelectedTab = widthPerEachTab * (_customTabbedPage.Children.Count - (item.ItemId + 1));

            var backgroundDrawable = new GradientDrawable();
            backgroundDrawable.SetColor(ColorExtensions.ToAndroid(_customTabbedPage.BarBackgroundColor));
            backgroundDrawable.SetShape(ShapeType.Rectangle);

            var shapeDrawable = new GradientDrawable();
            shapeDrawable.SetCornerRadius(10);
            shapeDrawable.SetShape(ShapeType.Line);

            Color selectedTabColor = _customTabbedPage.SelectedTabColor;
            shapeDrawable.SetStroke(selectedTabIndicatorLineWidth, ColorExtensions.ToAndroid(selectedTabColor));

            var layer = new LayerDrawable(new Drawable[] { backgroundDrawable, shapeDrawable });
            // For right-to-left UI cultures the left and right insets are swapped, mirroring the
            // line to the tab's visual position.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                layer.SetLayerInset(1, rightPositionOfSelectedTab + (widthPerEachTab / 4), -yposFromBottom, leftPositionOfSelectedTab + (widthPerEachTab / 4), 0);
            }
            else
            {
                layer.SetLayerInset(1, leftPositionOfSelectedTab + (widthPerEachTab / 4), -yposFromBottom, rightPositionOfSelectedTab + (widthPerEachTab / 4), 0);
            }

            BottomNavigationView.SetBackground(layer);
        }

        /// <summary>
        /// The badge is created on first use, then recoloured and re-offset on each call.
        /// Visibility is set only when forIndex matches the HomePage or DashboardPage tab value;
        /// for any other index the badge keeps its previous visibility.
        /// </summary>
        private void ShowHideBadge(int forIndex)
        {
            IsTabsAutomationIdSet = false;
            // Reads the colour from the application resources under this key and casts it to
            // Color; a missing key or a value of another type throws here.
            Color hexColor = (Color)Microsoft.Maui.Controls.Application.Current.Resources["Semantic/Critical"];

            Android.Util.DisplayMetrics dispMetrics = Context.Resources.DisplayMetrics;

            BadgeDrawable badge = BottomNavigationView.GetOrCreateBadge(forIndex);
            badge.BackgroundColor = ColorExtensions.ToAndroid(hexColor);

            // This gives 3dp upward offset to badge
            badge.VerticalOffset = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 3, dispMetrics);
            // Converted from dp to pixels: 2 dp at density 2.75 gives 5.5, which the int cast
            // truncates to 5.
            badge.HorizontalOffset = (int)Android.Util.TypedValue.ApplyDimension(Android.Util.ComplexUnitType.Dip, 2, dispMetrics);

            switch (forIndex)
            {
                case (int)MainTabbedPageTab.HomePage:
                    badge.SetVisible(_customTabbedPage.IsHomeBadgeVisible);
                    break;
                case (int)MainTabbedPageTab.DashboardPage:
                    badge.SetVisible(_customTabbedPage.IsDashboardBadgeVisible);
                    break;
            }
        }

        /// <summary>
        /// Walks the view tree depth first and describes every BottomNavigationItemView it finds,
        /// using the item's position inside its parent as the tab index. The flag is checked only
        /// on entry, so once a call starts, all items in that call are still described.
        /// </summary>
        private void FindAndSetTabsContentDescription(ViewGroup viewGroup)
        {
            if (IsTabsAutomationIdSet)
            {
                return;
            }

            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                if (viewGroup.GetChildAt(i) is BottomNavigationItemView bottomNavigationItemView)
                {
                    SetTabsContentDescription(i, bottomNavigationItemView);
                }
                else if (viewGroup.GetChildAt(i) is ViewGroup childViewGroup && childViewGroup.ChildCount > 0)
                {
                    // Empty child groups are skipped.
                    FindAndSetTabsContentDescription(childViewGroup);
                }
            }
        }

        private void SetTabsContentDescription(int itemIndex, BottomNavigationItemView menuItem)
        {
            // Only the item's first ImageView gets the description. Items with no ImageView, or
            // with an index beyond the page count, are left unchanged and do not set the flag.
            Android.Widget.ImageView? menuItemImageView = menuItem.GetChildrenOfType<Android.Widget.ImageView>().FirstOrDefault();

            if (menuItemImageView is not null && _customTabbedPage.Children.Count > itemIndex)
            {
                var tabPage = _customTabbedPage.Children[itemIndex];
                // Tabs are matched to pages by comparing ClassId with the enum names, ignoring
                // case; the text gets a "_badge" suffix while that tab's badge is visible.
                if (tabPage.ClassId.Equals(MainTabbedPageTab.HomePage.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    menuItemImageView.ContentDescription = _customTabbedPage.IsHomeBadgeVisible ? "home_tab_badge" : "home_tab";
                }
                else if (tabPage.ClassId.Equals(MainTabbedPageTab.DashboardPage.ToString(), StringComparison.OrdinalIgnoreCase))
                {
                    menuItemImageView.ContentDescription = _customTabbedPage.IsDashboardBadgeVisible ? "dashboard_tab_badge" : "dashboard_tab";
                }

                // Set for any matched item, including pages whose ClassId fits neither tab, so
                // later calls skip until ShowHideBadge clears the flag.
                IsTabsAutomationIdSet = true;
            }
        }

        /// <summary>
        /// Reads TabbedPage's non-public _tabbedPageManager field and, from its type, the
        /// non-public _bottomNavigationView field. If either field is missing or holds null, the
        /// result is null.
        /// </summary>
        private static BottomNavigationView? FindBottomNavigationView(CustomTabbedPage customTabbedPage)
        {
            var tabbedPageManagerField = typeof(TabbedPage).GetField("_tabbedPageManager", BindingFlags.Instance | BindingFlags.NonPublic);
            if (tabbedPageManagerField != null)
            {
                var tabbedPageManager = tabbedPageManagerField != null ? tabbedPageManagerField.GetValue(customTabbedPage) : null;
                if (tabbedPageManager != null)
                {
                    var bottomNavigationView = tabbedPageManager?.GetType().GetField("_bottomNavigationView", BindingFlags.Instance | BindingFlags.NonPublic);
                    if (bottomNavigationView != null)
                    {
                        return bottomNavigationView != null ? bottomNavigationView.GetValue(tabbedPageManager) as Google.Android.Material.BottomNavigation.BottomNavigationView : null;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// A one-shot pre-draw hook: on the first pre-draw it unregisters itself and then runs the
        /// callback.
        /// </summary>
        private sealed class PreDrawListener : Java.Lang.Object, ViewTreeObserver.IOnPreDrawListener
        {
            private readonly BottomNavigationView? bottomNavigationView;
            private readonly Action? onAppeared;

            public PreDrawListener(BottomNavigationView? bottomNavigationView, Action? onAppeared)
            {
                this.bottomNavigationView = bottomNavigationView;
                this.onAppeared = onAppeared;
            }

            public bool OnPreDraw()
            {
                bottomNavigationView?.ViewTreeObserver?.RemoveOnPreDrawListener(this);
                onAppeared?.Invoke();
                // Returning true lets the current draw pass go ahead.
                return true;
            }
        }
    }
}
