/*
 * The page disposes its binding context when it unloads and builds a list item template in code: a
 * two-column grid with a bound text label and an image. The image's source, visibility and trigger
 * conditions read from a named element on the page rather than from the cell's item. Fonts,
 * colours and converters come from resources, looked up on the page first and then on the running
 * application.
 */
using Pelvitix.PellaRel.Application.Core.Views.BaseView;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.PatientDataSharing;

[XamlCompilation (XamlCompilationOptions.Compile)]
public partial class HeartRatePDSView : ContentPage
{

	private void HeartRatePDSView_Unloaded(object sender, EventArgs e)
	{
		// The `as` cast yields null for any binding context that is not a BaseViewModel, and the
		// null-conditional call then skips disposal.
		var handler = BindingContext as BaseViewModel.BaseViewModel;
		handler?.Dispose();
	}

	public HeartRatePDSView()
	{
		InitializeComponent();
		Unloaded += HeartRatePDSView_Unloaded;
	}

	private DataTemplate CreateHeartRateItemTemplate()
	{
		// The factory runs once per created cell, so each cell gets its own grid, label, image and
		// triggers.
		return new DataTemplate(() =>
		{
			// The image bindings and triggers below use this element as their source, so they
			// follow page state instead of the item bound to the cell.
			var referenceSource = FindByName("UNREADABLE_7");

			var grid = new Grid
			{
				HeightRequest = 60,
				VerticalOptions = LayoutOptions.Fill,
				HorizontalOptions = LayoutOptions.Fill,
				Padding = new Thickness(20, 0, 20, 14)
			};
			grid.SetBinding(Element.AutomationIdProperty, new Binding("UNREADABLE_1"));
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

			var label = new Label();
			Grid.SetColumn(label, 0);
			label.SetBinding(Element.AutomationIdProperty, new Binding("UNREADABLE_2"));
			label.SetBinding(Label.TextProperty, new Binding("UNREADABLE_3"));
			label.FontFamily = (string)FindResource("UNREADABLE_4");
			label.FontSize = 17;
			label.TextColor = (Color)FindResource("UNREADABLE_5");
			label.HorizontalOptions = LayoutOptions.Start;
			label.VerticalOptions = LayoutOptions.Center;
			label.Margin = new Thickness(0, 8, 0, 0);
			grid.Children.Add(label);

			var image = new Image();
			Grid.SetColumn(image, 1);
			AutomationProperties.SetIsInAccessibleTree(image, true);
			image.HorizontalOptions = LayoutOptions.End;
			image.VerticalOptions = LayoutOptions.Center;
			image.Margin = new Thickness(0, 8, 0, 0);
			// Source and visibility both pass through resource converters, so they come from the
			// same page element as the triggers.
			image.SetBinding(Image.SourceProperty, new Binding("UNREADABLE_6", converter: (IValueConverter)FindResource("UNREADABLE_8"), source: referenceSource));
			image.SetBinding(VisualElement.IsVisibleProperty, new Binding("UNREADABLE_9", converter: (IValueConverter)FindResource("UNREADABLE_10"), source: referenceSource));
			image.Opacity = 0.69;

			// Both triggers watch the same source property. Each sets the image's automation id
			// from an item binding only while that property equals its own value.
			var firstStateTrigger = new DataTrigger(typeof(Image))
			{
				Binding = new Binding("UNREADABLE_6", source: referenceSource),
				Value = "UNREADABLE_11"
			};
			firstStateTrigger.Setters.Add(new Setter { Property = Element.AutomationIdProperty, Value = new Binding("UNREADABLE_12") });
			image.Triggers.Add(firstStateTrigger);

			var secondStateTrigger = new DataTrigger(typeof(Image))
			{
				Binding = new Binding("UNREADABLE_6", source: referenceSource),
				Value = "UNREADABLE_13"
			};
			secondStateTrigger.Setters.Add(new Setter { Property = Element.AutomationIdProperty, Value = new Binding("UNREADABLE_14") });
			image.Triggers.Add(secondStateTrigger);

			grid.Children.Add(image);

			return new ViewCell { View = grid };
		});
	}

	/// <summary>
	/// A missing key, or no current application, makes this return null. The casts at each call
	/// site then receive null instead of throwing on a missing key.
	/// </summary>
	private object FindResource(string key)
	{
		if (Resources.TryGetValue(key, out var value))
			return value;
		object applicationValue = null;
		Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out applicationValue);
		return applicationValue;
	}

}
