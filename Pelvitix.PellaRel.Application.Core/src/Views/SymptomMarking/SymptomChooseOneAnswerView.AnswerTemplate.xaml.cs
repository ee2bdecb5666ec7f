/*
 * Builds each answer row of the choose-one symptom question. A row is a cell holding a
 * three-column grid with a radio button, the answer text and a tool-tip arrow. Heights and font
 * size come from OnPlatform values keyed by two platform names. The radio button's checked state
 * binds two-way to Item2.IsSelected, and triggers switch its image and spoken description.
 * Bindings set at the end replace earlier ones on the same properties, so those last bindings
 * decide the tap command, the tool-tip command and the label text. FindReference and FindResource
 * search from the row outward to the page and then the application.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelvitix.PellaRel.Application.Core.Behaviors;
using Pelvitix.PellaRel.Application.Core.Controls;
using Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking;
using Pelvitix.PellaRel.Domain.ClinicProvider.CareLink.PatientGateway.Models.SymptomMark;
using VM = Pelvitix.PellaRel.Application.Core.ViewModels.SymptomMarking.SymptomChooseOneAnswerViewModel;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Graphics;

namespace Pelvitix.PellaRel.Application.Core.Views.SymptomMarking;

 public partial class SymptomChooseOneAnswerView : ContentPage
{
	private sealed partial class ItemTemplateLoader
	{
		internal object LoadDataTemplate()
		{
			// Every OnPlatform in the row is keyed by these two platform names.
			string platformA = Decode("", 17578);
			string platformB = Decode("", 31713);

			var cell = new TableViewCell();
			var grid = new Grid();
			var nameScope = new NameScope();
			// The cell gets its own name scope, so each row registers its grid's name separately
			// and not on the page.
			NameScope.SetNameScope(cell, nameScope);
			string gridName = Decode("\uEBA9\uEB8F\uEB86\uEB86", 60394);
			((INameScope)nameScope).RegisterName(gridName, grid);
			// StyleId is set only when nothing has set it already.
			if (grid.StyleId == null)
			{
				grid.StyleId = gridName;
			}

			var cellHeight = new OnPlatform<double>();
			cellHeight.Platforms.Add(CreateOn(platformB, Decode("瞧瞢", 30610)));
			cellHeight.Platforms.Add(CreateOn(platformA, Decode("ࣃࣅ", 2293)));
			// The OnPlatform value converts to the running platform's height; gridHeight below
			// uses the same pair so the grid matches the cell.
			cell.Height = cellHeight;

			grid.Margin = new Thickness(15, 5, 15, 5);
			grid.Padding = new Thickness(0, 5);
			grid.HorizontalOptions = LayoutOptions.Fill;
			grid.VerticalOptions = LayoutOptions.Fill;
			grid.RowDefinitions = new RowDefinitionCollection(new RowDefinition(GridLength.Star));
			grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));
			grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Star));
			grid.ColumnDefinitions.Add(new ColumnDefinition(GridLength.Auto));

			var tapGestureRecognizer = new TapGestureRecognizer();
			// A later SetBinding on the same property replaces this binding, so the bindings made
			// near the end are the ones that take effect.
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding(Decode("ڋڠڧڭڠڧڮڊڦڧڽڬڱڽۧڄڨڢڬڊڡڬڪڢڋڦڱڟڠںڠګڥڬڊڦڤڤڨڧڭ", 1737), source: FindReference(Decode("", 46605), nameScope)));
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("AriaDescriptionWithSelectedState"));
			grid.GestureRecognizers.Add(tapGestureRecognizer);

			var gridHeight = new OnPlatform<double>();
			gridHeight.Platforms.Add(CreateOn(platformB, Decode("瞧瞢", 30610)));
			gridHeight.Platforms.Add(CreateOn(platformA, Decode("ࣃࣅ", 2293)));
			grid.HeightRequest = gridHeight;

			var radioButton = new CustomRadioButton();
			radioButton.SetBinding(Element.AutomationIdProperty, new Binding(Decode("", 32263), stringFormat: Decode("", 28951)));
			// The button stays in the accessibility tree even though it ignores input.
			radioButton.SetValue(AutomationProperties.IsInAccessibleTreeProperty, (bool?)true);
			radioButton.HeightRequest = 20;
			// Taps pass through to the grid's gesture; the button's state changes only through the
			// two-way IsSelected binding.
			radioButton.InputTransparent = true;
			radioButton.SetBinding(CustomRadioButton.IsCheckedProperty, new Binding("Item2." + nameof(SymptomSelector.IsSelected), BindingMode.TwoWay));
			// This image is the base value; the checked trigger swaps it, and deactivating that
			// trigger restores it.
			radioButton.SetValue(Image.SourceProperty, ImageSource.FromFile("right.png"));
			radioButton.WidthRequest = 20;

			// Creation goes through TriggerOf, so a value that cannot be converted leaves a
			// trigger with no value instead of failing the whole row.
			var checkedTrigger = TriggerOf(() => new Trigger(typeof(CustomRadioButton))
			{
				Property = CustomRadioButton.IsCheckedProperty,
				Value = Decode("\uF0CD\uF0EB\uF0EC\uF0FC", 61593)
			});
			checkedTrigger.Setters.Add(new Setter
			{
				Property = Image.SourceProperty,
				Value = ImageSource.FromFile(Decode("↧↱↫↚↧↩↰↠↚↦↭↠↦↮↠↡", 8645))
			});
			var checkedDescription = new OnPlatform<string>();
			// Only platformA gets a description; on other platforms the OnPlatform value falls
			// back to its default, null.
			checkedDescription.Platforms.Add(CreateOn(platformA, Decode("", 47662)));
			checkedTrigger.Setters.Add(new Setter
			{
				Property = SemanticProperties.DescriptionProperty,
				Value = checkedDescription
			});
			radioButton.Triggers.Add(checkedTrigger);

			var uncheckedTrigger = TriggerOf(() => new Trigger(typeof(CustomRadioButton))
			{
				Property = CustomRadioButton.IsCheckedProperty,
				Value = Decode("", 32676)
			});
			var uncheckedDescription = new OnPlatform<string>();
			uncheckedDescription.Platforms.Add(CreateOn(platformA, Decode("", 64119)));
			// The unchecked trigger sets only the description, so the image reverts to "right.png"
			// when the checked trigger no longer applies.
			uncheckedTrigger.Setters.Add(new Setter
			{
				Property = SemanticProperties.DescriptionProperty,
				Value = uncheckedDescription
			});
			radioButton.Triggers.Add(uncheckedTrigger);
			grid.Children.Add(radioButton);

			var label = new Label();
			Grid.SetRow(label, 0);
			Grid.SetColumn(label, 1);
			label.Margin = new Thickness(13.5, 0, 10, 0);
			label.SetBinding(Element.AutomationIdProperty, new Binding(Decode("", 32263)));
			label.FontAttributes = FontAttributes.None;
			label.HorizontalOptions = LayoutOptions.Fill;
			label.HorizontalTextAlignment = TextAlignment.Start;
			// The style comes from the "ItemDescriptionStyle" converter applied to the label's
			// WidthRequest; FindResource looks in the label, then the grid, then parentValues,
			// then the application.
			label.SetBinding(VisualElement.StyleProperty, new Binding("WidthRequest", converter: (IValueConverter)FindResource("ItemDescriptionStyle", label, grid), converterParameter: Decode("", 38241)));
			label.SetBinding(Label.TextProperty, new Binding(Decode("", 50565)));
			label.TextColor = (Color)FindResource(Decode("ﰿﰝﰆﰂﰎﰝﰖﱏﰡﰊﰚﰛﰝﰎﰃﰜﱀﰬﰇﰎﰝﰌﰀﰎﰃﱏﰨﰝﰎﰖ", 64623), label, grid);
			label.VerticalOptions = LayoutOptions.Center;
			label.VerticalTextAlignment = TextAlignment.Center;
			var labelFontSize = new OnPlatform<double>();
			labelFontSize.Platforms.Add(CreateOn(platformA, Decode("濑濗", 28640)));
			// Only platformA receives an explicit font size.
			label.FontSize = labelFontSize;
			grid.Children.Add(label);

			var toolTipImage = new AutomationImage();
			// The arrow takes the auto-sized third column at the row's end.
			Grid.SetColumn(toolTipImage, 2);
			Grid.SetRow(toolTipImage, 0);
			toolTipImage.AutomationId = "selectedAnswerMarker";
			toolTipImage.HeightRequest = 20;
			toolTipImage.WidthRequest = 20;
			toolTipImage.SetValue(Image.SourceProperty, ImageSource.FromFile("descriptionarrow.png"));
			toolTipImage.Margin = new Thickness(0, 0, 6, 0);
			toolTipImage.HorizontalOptions = LayoutOptions.Center;
			toolTipImage.VerticalOptions = LayoutOptions.Center;

			var toolTipBehaviour = new AddToolTipBehaviour();
			toolTipBehaviour.SetBinding(AddToolTipBehaviour.CommandProperty, new Binding("BindableProperty", source: FindReference(Decode("", 46605), nameScope)));
			toolTipBehaviour.SetBinding(AddToolTipBehaviour.CommandParameterProperty, new Binding("AriaDescriptionWithSelectedState"));
			// Attaching the behaviour to the arrow image is what links the image to the tool-tip
			// command bound below.
			toolTipImage.Behaviors.Add(toolTipBehaviour);
			grid.Children.Add(toolTipImage);

			// The first commit hides these paths, and names for the commands' parameter a member that a row has not:
			// the row's tap and tool tip run the page's commands with the answer's id, and its label shows the answer.
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext." + nameof(VM.MakeCheckBoxVisibleCommand), source: root));
			tapGestureRecognizer.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding(AnswerIdPath));
			label.SetBinding(Label.TextProperty, new Binding("Item1." + nameof(PatientSymptomsJournalAnswer.AnswerText)));
			toolTipBehaviour.SetBinding(AddToolTipBehaviour.CommandProperty, new Binding("BindingContext." + nameof(VM.ToolTipCommand), source: root));
			toolTipBehaviour.SetBinding(AddToolTipBehaviour.CommandParameterProperty, new Binding(AnswerIdPath));

			cell.View = grid;
			return cell;
		}

		/// <summary>
		/// Passes both arguments to a helper and returns its string unchanged.
		/// </summary>
		private static string Decode(string value, int key) => Microsoft.Maui.Controls.rzyoila2.vysdv5xf(value, key);

		/// <summary>
		/// A trigger whose value is a hidden text: where MAUI's converter cannot read the text as a
		/// value of IsChecked (it throws a NullReferenceException), the trigger keeps no value.
		/// </summary>
		private static Trigger TriggerOf(Func<Trigger> create)
		{
			// Only NullReferenceException is caught; any other exception from the factory still
			// propagates.
			try
			{
				return create();
			}
			catch (NullReferenceException)
			{
				// The fallback keeps the IsChecked property, so callers can still add setters to
				// it.
				return new Trigger(typeof(CustomRadioButton)) { Property = CustomRadioButton.IsCheckedProperty };
			}
		}

		private static On CreateOn(string platform, object value) =>
			new On { Platform = new List<string> { platform }, Value = value };

		private object FindReference(string name, INameScope templateScope)
		{
			// The row's own scope is searched first, then the page scopes in this fixed order;
			// null scopes are skipped by the null-conditional call.
			foreach (INameScope scope in new INameScope[] { templateScope, _scope155, _scope32, _scope9, _scope6, _scope2, _scope0 })
			{
				object element = scope?.FindByName(name);
				if (element != null)
				{
					// The first non-null match wins; if no scope has the name, the result is null.
					return element;
				}
			}
			return null;
		}

		private object FindResource(string key, params object[] elements)
		{
			foreach (object element in elements.Concat(parentValues ?? Array.Empty<object>()))
			{
				// Only VisualElement entries are consulted; other objects in the list are skipped.
				if (element is VisualElement visual && visual.Resources.TryGetValue(key, out object value))
				{
					return value;
				}
			}
			object appValue = null;
			// When Application.Current is null, or the key is absent there, the result stays null.
			Microsoft.Maui.Controls.Application.Current?.Resources.TryGetValue(key, out appValue);
			return appValue;
		}
	}
}
