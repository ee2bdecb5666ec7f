/*
 * Holds hour and minute values with their unit labels as four string bindable properties, which
 * the view's XAML binds to through a binding context that is the view itself.
 */
using Microsoft.Maui.Controls;

namespace Pelvitix.PellaRel.Application.Core.Controls.BarGraphControl;

public partial class ActiveMovementToolTipDataView : ContentView
{
	/// <summary>
	/// Each property defaults to an empty string and binds one-way, so values flow into the view
	/// but are never pushed back to the source.
	/// </summary>
	public static readonly BindableProperty HourValueProperty =
		BindableProperty.Create(nameof(HourValue), typeof(string), typeof(ActiveMovementToolTipDataView), string.Empty, BindingMode.OneWay);
	public static readonly BindableProperty HourUnitProperty =
		BindableProperty.Create(nameof(HourUnit), typeof(string), typeof(ActiveMovementToolTipDataView), string.Empty, BindingMode.OneWay);
	public static readonly BindableProperty MinuteValueProperty =
		BindableProperty.Create(nameof(MinuteValue), typeof(string), typeof(ActiveMovementToolTipDataView), string.Empty, BindingMode.OneWay);
	public static readonly BindableProperty MinuteUnitProperty =
		BindableProperty.Create(nameof(MinuteUnit), typeof(string), typeof(ActiveMovementToolTipDataView), string.Empty, BindingMode.OneWay);

	public ActiveMovementToolTipDataView()
	{
		// With the view as its own binding context, the XAML binds straight to these properties,
		// and bindings set on this view without an explicit source resolve against the view rather
		// than an inherited parent context.
		BindingContext = this;
		InitializeComponent();
	}

	public string HourValue
	{
		get { return (string)GetValue(HourValueProperty); }
		set { SetValue(HourValueProperty, value); }
	}

	public string HourUnit
	{
		get { return (string)GetValue(HourUnitProperty); }
		set { SetValue(HourUnitProperty, value); }
	}

	public string MinuteValue
	{
		get { return (string)GetValue(MinuteValueProperty); }
		set { SetValue(MinuteValueProperty, value); }
	}

	public string MinuteUnit
	{
		get { return (string)GetValue(MinuteUnitProperty); }
		set { SetValue(MinuteUnitProperty, value); }
	}
}
