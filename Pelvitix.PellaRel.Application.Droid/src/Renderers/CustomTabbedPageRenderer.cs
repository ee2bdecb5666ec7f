/*
 * Tabbed page renderer that adds to the Material bottom navigation bar red badges on the first two
 * tabs, a line under the selected tab, accessibility labels on tab icons, and a touch-blocking
 * overlay while a popup is shown. On element change it finds the native bar in the base layout,
 * hooks item selection and applies both badges. Property changes on the CustomTabbedPage then
 * toggle badges or the overlay. Layout passes draw the first indicator and label the tab icons.
 * Badge updates clear a shared flag so that the next layout rewrites the labels to match.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Navigation;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.Tabs;
using System;
using System.ComponentModel;
using System.Globalization;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.Platform.Android.AppCompat;
using ViewExtensions = Xamarin.Forms.Platform.Android.ViewExtensions;
using Color = Xamarin.Forms.Color;
using View = Android.Views.View;
using RelativeLayout = Android.Widget.RelativeLayout;
using TabbedPageRenderer = Xamarin.Forms.Platform.Android.AppCompat.TabbedPageRenderer;

namespace Pelvitix.PellaRel.Application.Droid.Renderers
{
    public class CustomTabbedPageRenderer : TabbedPageRenderer
    {
        /// <summary>
        /// Stays null if the base layout does not have the expected shape, and then badges,
        /// indicator and labels are all skipped.
        /// </summary>
        private BottomNavigationView? _bottomNavigationView;
        /// <summary>
        /// Set once tab icons are labelled, and cleared by every badge change so the next layout
        /// relabels them.
        /// </summary>
        private bool _isTabsAutomationIdSet;
        private CustomTabbedPage? _customTabbedPage;
        private readonly View? _tabOverlayView;
        private bool _isTabOverlayViewVisible;
        /// <summary>
        /// Limits the initial indicator drawing in OnLayout to the first layout in which the bar
        /// exists.
        /// </summary>
        private bool _firstTime = true;

        public CustomTabbedPageRenderer(Context context) : base(context)
        {
            // A fully transparent but clickable view the height of the tab bar. Added over the
            // bar, it takes the taps so the tabs cannot be used.
            _tabOverlayView = new View(Context)
            {
                Alpha = 0,
                Clickable = true,
                LayoutParameters = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent)
                {
                    Height = (int)context.Resources!.GetDimension(Pelvitix.PellaRel.Application.Resource.Dimension.BottomTabsHeight)
                }
            };
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TabbedPage> e)
        {
            base.OnElementChanged(e);

            if (e.NewElement == null)
            {
                return;
            }

            _customTabbedPage = (CustomTabbedPage)Element;

            // Relies on the base renderer putting a RelativeLayout first with the
            // BottomNavigationView as its second child.
            if (GetChildAt(0) is RelativeLayout mainLayout
                && mainLayout.GetChildAt(1) is BottomNavigationView bottomNavigationView)
            {
                _bottomNavigationView = bottomNavigationView;

                _bottomNavigationView.ItemSelected += BottomNavigationView_NavigationItemSelected;

                // Applies the initial visibility of the home (0) and dashboard (1) badges.
                ShowHideBadge(0);
                ShowHideBadge(1);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _customTabbedPage = null;

                if (_bottomNavigationView is not null)
                {
                    _bottomNavigationView.ItemSelected -= BottomNavigationView_NavigationItemSelected;
                    _bottomNavigationView = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Draws the indicator first, then lets the base handler switch the current page.
        /// </summary>
        private void BottomNavigationView_NavigationItemSelected(object sender, NavigationBarView.ItemSelectedEventArgs e)
        {
            DrawSelectedTabIndicatorLine(e.Item);

            base.OnNavigationItemSelected(e.Item);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (_customTabbedPage == null)
            {
                return;
            }

            if (e.PropertyName == CustomTabbedPage.IsHomeBadgeVisibleProperty.PropertyName)
            {
                ShowHideBadge(0);
            }
            else if (e.PropertyName == CustomTabbedPage.IsDashboardBadgeVisibleProperty.PropertyName)
            {
                ShowHideBadge(1);
            }

            else if (e.PropertyName == CustomTabbedPage.IsPopupVisibleProperty.PropertyName)
            {
                // The flag keeps the overlay from being added twice; when the popup is off and the
                // overlay is not shown, nothing changes.
                if (_customTabbedPage.IsPopupVisible && _isTabOverlayViewVisible == false)
                {
                    _bottomNavigationView?.AddView(_tabOverlayView);
                    _isTabOverlayViewVisible = true;
                }
                else if (_isTabOverlayViewVisible)
                {
                    _bottomNavigationView?.RemoveView(_tabOverlayView);
                    _isTabOverlayViewVisible = false;
                }
            }
        }

        private void ShowHideBadge(int forIndex)
        {
            // Badge visibility is part of the icon descriptions, so they must be rewritten on the
            // next layout.
            _isTabsAutomationIdSet = false;
            // The badge colour comes from the app-level "BadgeRed" resource; the lookup throws if
            // that key is absent.
            var badgeColor = (Color)Xamarin.Forms.Application.Current.Resources["BadgeRed"];
            var metrics = Context.Resources.DisplayMetrics;
            var badgeDrawable = _bottomNavigationView!.GetOrCreateBadge(forIndex);
            badgeDrawable.BackgroundColor = badgeColor.ToAndroid();
            // Converts dp to pixels, e.g. at density 2.75 the 3 dp vertical offset becomes 8 px
            // and the 2 dp horizontal offset 5 px after truncation.
            badgeDrawable.VerticalOffset = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 3, metrics);
            badgeDrawable.HorizontalOffset = (int)TypedValue.ApplyDimension(ComplexUnitType.Dip, 2, metrics);

            // Indices other than 0 and 1 get a coloured badge whose visibility is not set here.
            switch (forIndex)
            {
                case 0:
                    badgeDrawable.SetVisible(_customTabbedPage!.IsHomeBadgeVisible);
                    break;

                case 1:
                    badgeDrawable.SetVisible(_customTabbedPage!.IsDashboardBadgeVisible);
                    break;
            }
        }

        protected override void OnLayout(bool changed, int l, int t, int r, int b)
        {
            base.OnLayout(changed, l, t, r, b);

            // The indicator needs the bar's measured width and height, which exist only after
            // layout, so the first selection is drawn here.
            if (_firstTime && _bottomNavigationView != null)
            {
                for (int i = 0; i < Element.Children.Count; i++)
                {
                    // Assumes the menu has at least as many items as the page has children.
                    var item = _bottomNavigationView.Menu!.GetItem(i)!;

                    if (_bottomNavigationView.SelectedItemId == item.ItemId)
                    {
                        DrawSelectedTabIndicatorLine(item);
                        break;
                    }
                }

                _firstTime = false;
            }

            if (_bottomNavigationView != null)
            {
                // Called on every layout, but returns at once until a badge change clears the
                // flag.
                FindAndSetTabsContentDescription(_bottomNavigationView);
            }
        }

        /// <summary>
        /// Depth-first search through the bar's view tree. Each item view's index is its position
        /// within its own parent, which matches the tab order for the item row.
        /// </summary>
        private void FindAndSetTabsContentDescription(ViewGroup viewGroup)
        {
            if (_isTabsAutomationIdSet || _customTabbedPage is null)
            {
                return;
            }

            for (int i = 0; i < viewGroup.ChildCount; i++)
            {
                if (viewGroup.GetChildAt(i) is BottomNavigationItemView itemView)
                {
                    SetTabsContentDescription(i, itemView);
                }
                else if (viewGroup.GetChildAt(i) is ViewGroup child && child.ChildCount > 0)
                {
                    // Once the flag is set, this nested search returns at once, though siblings in
                    // the current loop are still labelled.
                    FindAndSetTabsContentDescription(child);
                }
            }
        }

        private void SetTabsContentDescription(int itemIndex, BottomNavigationItemView menuItem)
        {
            // Needs an icon as the item's first child and a page at the same index.
            if (menuItem.GetChildAt(0) is ImageView icon && Element.Children.Count > itemIndex)
            {
                var page = Element.Children[itemIndex];

                // ClassId is matched against the lowercased enum name, e.g. "homepagetab". A badge
                // adds the "_badge" suffix so tests can see it.
                if (page.ClassId == MainTabbedPageTab.HomePageTab.ToString().ToLower())
                {
                    icon.ContentDescription = _customTabbedPage!.IsHomeBadgeVisible ? "home_tab_badge" : "home_tab";
                }
                else if (page.ClassId == MainTabbedPageTab.DashboardPageTab.ToString().ToLower())
                {
                    icon.ContentDescription = _customTabbedPage!.IsDashboardBadgeVisible ? "dashboard_tab_badge" : "dashboard_tab";
                }

                // Set whenever an icon and page are found, even if the ClassId matches neither
                // tab.
                _isTabsAutomationIdSet = true;
            }
        }

        private void DrawSelectedTabIndicatorLine(IMenuItem item)
        {
            int borderWidth = 8;
            int strokeWidth = 5;
            // The layer's top moves up by marginTop, so its vertical centre, where a Line shape
            // draws its stroke, lies borderWidth / 2 = 4 px below the bar's top.
            int marginTop = _bottomNavigationView!.Height - borderWidth;
            // Item ids are treated as tab positions. With a 1000 px bar and 4 tabs, tabSizePart is
            // 250 and item 1 gets marginLeft 250 and marginRight 500.
            int tabSizePart = _bottomNavigationView.Width / Element.Children.Count;
            int marginLeft = item.ItemId * tabSizePart;
            int marginRight = tabSizePart * (Element.Children.Count - (item.ItemId + 1));
            var borderShape = new GradientDrawable();
            borderShape.SetCornerRadius(10);
            borderShape.SetShape(ShapeType.Line);
            var borderColor = (Color)Xamarin.Forms.Application.Current.Resources["PrimaryBlue"];
            borderShape.SetStroke(strokeWidth, borderColor.ToAndroid());
            LayerDrawable selectedTabIndicatorDrawable = new(new Drawable[] { borderShape });

            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                // With a right-to-left culture the left and right margins swap, so the line sits
                // under the mirrored tab.
                selectedTabIndicatorDrawable.SetLayerInset(0, marginRight + tabSizePart / 4, -marginTop, marginLeft + tabSizePart / 4, 0);
            }
            else
            {
                // Adding a quarter tab on each side leaves the line across the middle half of the
                // tab, e.g. 312 to 438 px for item 1 in the example above.
                selectedTabIndicatorDrawable.SetLayerInset(0, marginLeft + tabSizePart / 4, -marginTop, marginRight + tabSizePart / 4, 0);
            }

            _bottomNavigationView.SetBackground(selectedTabIndicatorDrawable);
        }
    }
}
