/*
 * Builds an Android-only row of equal-width segment buttons over a rounded frame, using the
 * Segments list, the first time the control gets a real size. Each segment gets two buttons in the
 * same grid cell: a filled primary button and a transparent ghost button. Only one of the two is
 * visible. SelectedSegmentIndex picks which segment starts with its primary button showing. After
 * that, the click handler swaps visibility by matching button Text. The bindable properties are
 * read only while the grid is built, so later changes to them do not alter the buttons that
 * already exist.
 */
using System.Collections.Generic;
using Pelvitix.PellaRel.Application.Core.Effects;

namespace Pelvitix.PellaRel.Application.Core.Controls
{
    public class SegmentedControl : ContentView
    {
        /// <summary>
        /// Holds the grid that becomes Content. The click handler walks its children, so it must
        /// stay the same instance the buttons were added to.
        /// </summary>
        private Grid firstGrid;
        /// <summary>
        /// Becomes true only after a grid with at least one segment has been built and assigned.
        /// Until then each size allocation tries the build again.
        /// </summary>
        private bool isAdded;

        public static readonly BindableProperty FrameBorderColorProperty =
            BindableProperty.Create(nameof(FrameBorderColor), typeof(Color), typeof(SegmentedControl), Colors.White, BindingMode.OneWay);

        public static readonly BindableProperty FrameColorProperty =
            BindableProperty.Create(nameof(FrameColor), typeof(Color), typeof(SegmentedControl), Colors.White, BindingMode.OneWay);

        public static readonly BindableProperty SegmentSelectedColorProperty =
            BindableProperty.Create(nameof(SegmentSelectedColor), typeof(Color), typeof(SegmentedControl), Colors.White, BindingMode.OneWay);

        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(SegmentedControl), Colors.Black, BindingMode.OneWay);

        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(nameof(CornerRadius), typeof(double), typeof(SegmentedControl), 0.0, BindingMode.OneWay);

        public static readonly BindableProperty SelectedSegmentIndexProperty =
            BindableProperty.Create(nameof(SelectedSegmentIndex), typeof(int), typeof(SegmentedControl), 0, BindingMode.OneWay);

        public static readonly BindableProperty FontFamilyProperty =
            BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(SegmentedControl), string.Empty, BindingMode.OneWay);

        public static readonly BindableProperty FontSizeProperty =
            BindableProperty.Create(nameof(FontSize), typeof(int), typeof(SegmentedControl), 12, BindingMode.OneWay);

        public static readonly BindableProperty CharacterSpacingProperty =
            BindableProperty.Create(nameof(CharacterSpacing), typeof(double), typeof(SegmentedControl), 0.0, BindingMode.OneWay);

        /// <summary>
        /// The default value creator gives every control instance its own empty list instead of one
        /// shared default list.
        /// </summary>
        public static readonly BindableProperty SegmentsProperty =
            BindableProperty.Create(nameof(Segments), typeof(List<Segment>), typeof(SegmentedControl), null, BindingMode.OneWay, defaultValueCreator: bindable => new List<Segment>());

        public Color FrameBorderColor
        {
            get => (Color)GetValue(FrameBorderColorProperty);
            set => SetValue(FrameBorderColorProperty, value);
        }

        public Color FrameColor
        {
            get => (Color)GetValue(FrameColorProperty);
            set => SetValue(FrameColorProperty, value);
        }

        public Color SegmentSelectedColor
        {
            get => (Color)GetValue(SegmentSelectedColorProperty);
            set => SetValue(SegmentSelectedColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public int SelectedSegmentIndex
        {
            get => (int)GetValue(SelectedSegmentIndexProperty);
            set => SetValue(SelectedSegmentIndexProperty, value);
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }

        public int FontSize
        {
            get => (int)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public double CharacterSpacing
        {
            get => (double)GetValue(CharacterSpacingProperty);
            set => SetValue(CharacterSpacingProperty, value);
        }

        public List<Segment> Segments
        {
            get => (List<Segment>)GetValue(SegmentsProperty);
            set => SetValue(SegmentsProperty, value);
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            // A width or height of -1 means the control has not been laid out yet, so the build
            // waits for a real allocation.
            if (DeviceInfo.Platform == DevicePlatform.Android && width != -1 && height != -1)
            {
                if (!isAdded)
                {
                    SetupSegmentedControl();
                }
            }
        }

        private void SetupSegmentedControl()
        {
            if (DeviceInfo.Platform != DevicePlatform.Android)
            {
                return;
            }

            // Negative column spacing makes neighbouring columns overlap by CornerRadius. For
            // example, with a radius of 10 each column overlaps the next by 10 units.
            firstGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                ColumnSpacing = -CornerRadius,
                FlowDirection = AppInfo.RequestedLayoutDirection.ToFlowDirection(),
            };

            // With no segments the method returns before isAdded is set and before Content is
            // assigned. The grid created just above is dropped, and a new one is made on the next
            // size allocation.
            if (!Segments.Any())
            {
                return;
            }

            // Row definitions
            for (int i = 0; i < 1; i++)
            {
                // The loop runs once and leaves one auto-height row, which the frame and all
                // buttons share as row 0.
                firstGrid.RowDefinitions = new RowDefinitionCollection
            {
                new RowDefinition { Height = GridLength.Auto }
            };
            }

            firstGrid.ColumnDefinitions = new ColumnDefinitionCollection();

            // Column definitions for even distribution
            foreach (var _ in Segments)
            {
                // Each segment gets one star-width column, so three segments each take a third of
                // the width.
                firstGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            }

            // Create frames
            var frame = new Frame
            {
                BackgroundColor = FrameColor,
                CornerRadius = (float)CornerRadius,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.Fill,
                BorderColor = Color.FromRgb(23, 27, 30),
                FlowDirection = AppInfo.RequestedLayoutDirection.ToFlowDirection(),
                Padding = 0d,
            };

            // The frame sits in row 0 and spans every column as one background. It is added before
            // the buttons, so it is the grid's first child.
            Grid.SetRow(frame, 0);
            Grid.SetColumn(frame, 0);
            Grid.SetColumnSpan(frame, Segments.Count);
            firstGrid.Add(frame);

            for (int i = 0; i < Segments.Count; i++)
            {
                // Both buttons of a segment share its Title, AutomationId and SegmentClickCommand.
                // Whichever one is visible runs the same command.
                var segment = Segments[i];

                // Create Primary Button
                var primaryButton = new Button
                {
                    HeightRequest = this.HeightRequest,
                    CornerRadius = (int)CornerRadius,
                    Text = segment.Title,
                    VerticalOptions = LayoutOptions.Fill,
                    FontFamily = this.FontFamily,
                    FontSize = this.FontSize,
                    AutomationId = segment.AutomationId,
                    Command = segment.SegmentClickCommand,
                    BorderWidth = 0d,
                    CharacterSpacing = this.CharacterSpacing,
                    BackgroundColor = this.SegmentSelectedColor,
                    TextColor = TextColor,
                    ZIndex = Segments.Count, // Ensure primary segments are on top
                    BorderColor = this.SegmentSelectedColor,
                };

                // Create Ghost Button
                var ghostButton = new Button
                {
                    HeightRequest = this.HeightRequest,
                    CornerRadius = (int)CornerRadius,
                    Text = segment.Title,
                    VerticalOptions = LayoutOptions.Fill,
                    FontFamily = this.FontFamily,
                    FontSize = this.FontSize,
                    AutomationId = segment.AutomationId,
                    Command = segment.SegmentClickCommand,
                    BorderWidth = 0d,
                    CharacterSpacing = this.CharacterSpacing,
                    BackgroundColor = Colors.Transparent,
                    TextColor = SegmentSelectedColor,
                    ZIndex = Segments.Count - 1,
                    BorderColor = Colors.Transparent,
                };

                // The handler uses this effect to tell ghost buttons apart: a button with one or
                // more effects counts as a ghost. An effect added to a primary button would make
                // the handler treat it as a ghost too.
                ghostButton.Effects.Add(new TransparentBackgroundButtonEffect());

                // Click event handling
                primaryButton.Clicked += HandleSegmentClickEvent;
                // Both buttons use the same handler, which also runs alongside any Command set on
                // the button.
                ghostButton.Clicked += HandleSegmentClickEvent;

                // Only the segment at SelectedSegmentIndex starts with its primary button shown.
                // An index outside 0..Count-1, such as 5 with three segments, leaves every segment
                // showing its ghost button.
                if (i == SelectedSegmentIndex)
                {
                    primaryButton.IsVisible = true;
                    ghostButton.IsVisible = false;
                }
                else
                {
                    primaryButton.IsVisible = false;
                    ghostButton.IsVisible = true;
                }

                // The Add overload takes column then row, so both buttons of segment i share
                // column i, row 0.
                firstGrid.Add(primaryButton, i, 0);
                firstGrid.Add(ghostButton, i, 0);
            }

            isAdded = true;

            Content = firstGrid;
        }

        /// <summary>
        /// Shows the primary button and hides the ghost button for every segment whose Text equals
        /// the clicked button's Text. All other segments get the reverse. Segments with the same
        /// Title therefore switch together. SelectedSegmentIndex is not changed here.
        /// </summary>
        private void HandleSegmentClickEvent(object sender, EventArgs e)
        {
            var clickedButton = sender as Button;

            if (firstGrid != null)
            {
                // Raises the clicked button above the starting ZIndex values. With three segments
                // there are 7 children (the frame plus six buttons), so the clicked button gets 7,
                // against the starting values of 3 and 2.
                clickedButton.ZIndex = firstGrid.Children.Count;

                foreach (var child in firstGrid.Children)
                {
                    if (child is Button button)
                    {
                        if (button.Text == clickedButton.Text)
                        {
                            // A matching button with an effect is the ghost, so it is hidden. The
                            // matching button without one is the primary, so it is shown.
                            if (button.Effects != null && button.Effects.Count >= 1)
                            {
                                button.IsVisible = false;
                            }
                            else
                            {
                                button.IsVisible = true;
                            }
                        }
                        else
                        {
                            // For non-matching segments the rule is reversed: the ghost is shown
                            // and the primary is hidden.
                            if (button.Effects != null && button.Effects.Count >= 1)
                            {
                                button.IsVisible = true;
                            }
                            else
                            {
                                button.IsVisible = false;
                            }
                        }
                    }
                }
            }
        }
    }
}
