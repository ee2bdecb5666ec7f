using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Core.Extensions;

namespace Microsoft.Maui.Controls;

/// <summary>
/// Extension methods for the <see cref="TimePicker"/> class.
/// </summary>
[GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
[ExcludeFromCodeCoverage]
static class ExperimentalTimePickerExtensions
{
	/// <summary>
	/// Animates the text of the timepicker using an animation with the given name, rate, length, and easing. 
	/// </summary>
	/// <param name="element">The element to be animated.</param>
	/// <param name="color">The ending color.</param>
	/// <param name="rate">The time, in milliseconds, between the frames of the animation. The default is 16.</param>
	/// <param name="length">The duration of the animation, in milliseconds. The default is 250ms.</param>
	/// <param name="easing">An easing function. The default easing is <see cref="Easing.Linear"/>.</param>
	/// <param name="token">A token that can be used to indicate that the asynchronous task should be immediately completed as 'TaskStatus.Canceled'. If no token is provided, a default token is used that will never cancel.</param>
	/// <returns>A task that upon 'await'ing will return true upon animation completion, and false if the animation has been cancelled.</returns>
	public static Task<bool> TextColorTo(this TimePicker element, Color color, uint rate = 16, uint length = 250, Easing? easing = null, CancellationToken token = default)
	{
		ArgumentNullException.ThrowIfNull(element, nameof(element));
		ArgumentNullException.ThrowIfNull(color, nameof(color));

		if (element is null)
		{
			throw new ArgumentException("Rate parameter must be between 1 and 60.", nameof(element));
		}

		if (element.TextColor is null)
		{
			element.TextColor = Colors.Transparent;
		}

		var animationCompletionSource = new TaskCompletionSource<bool>();

		try
		{
			var animation = new Animation
			{
				{ 0, 1, Redanimation(element, color.Red) },
				{ 0, 1, Greenanimation(element, color.Green) },
				{ 0, 1, Blueanimation(element, color.Blue) },
				{ 0, 1, Opacityanimation(element, color.Alpha) },
			};
			animation.Commit(element, nameof(TextColorTo), rate, length, easing, (_, __) => animationCompletionSource.SetResult(true));
		}
		catch (ArgumentException)
		{
			animationCompletionSource.SetResult(false);
		}

		return animationCompletionSource.Task.WaitAsync(token);
	}

	static Animation Redanimation(this TimePicker element, float endColor)
		=> new Animation(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, endColor);

	static Animation Greenanimation(this TimePicker element, float endColor)
		=> new Animation(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, endColor);

	static Animation Blueanimation(this TimePicker element, float endColor)
		=> new Animation(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, endColor);

	static Animation Opacityanimation(this TimePicker element, float endColor)
		=> new Animation(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, endColor);
}
