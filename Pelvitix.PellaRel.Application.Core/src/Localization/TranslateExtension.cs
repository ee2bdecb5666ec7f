/*
 * Turns a resource key written in XAML into its text from the assembly's AppResources resources,
 * then rewrites the markers defined by StringHelper before handing the text to the target
 * property.
 */
using System.Globalization;
using System.Reflection;
using System.Resources;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Pelvitix.PellaRel.Infrastructure.Utilities.CSharp;
using Serilog;

namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// Lets the key be given as the element's content as well as through Text.
/// </summary>
[ContentProperty(nameof(Text))]
internal class TranslateExtension : IMarkupExtension
{
    private readonly CultureInfo? _ci;
    private const string ResourceId = "Pelvitix.PellaRel.Application.Core.Localization.AppResources";
    /// <summary>
    /// The manager is created once, on the first lookup, and every instance shares it.
    /// </summary>
    private static readonly Lazy<ResourceManager> ResMgr = new(() => new ResourceManager(ResourceId,
                                typeof(TranslateExtension).GetTypeInfo().Assembly));
    private string? _text;

    /// <summary>
    /// The key of the title of the question how the patient was feeling.
    /// </summary>
    internal const string SelectHowPatientWasFeelingDuringSymptomsTitleForUser = nameof(SelectHowPatientWasFeelingDuringSymptomsTitleForUser);

    public string Text
    {
        get => _text!;
        set => _text = value;
    }

    public object? ProvideValue(IServiceProvider serviceProvider)
    {
        // A missing key gives an empty string rather than null.
        if (Text == null)
        {
            return string.Empty;
        }

        // With _ci null, ResourceManager looks the key up for the current UI culture and its
        // fallbacks.
        string? translation = ResMgr.Value.GetString(Text, _ci!);
        if (translation == null) 
        {
            Log.Warning("{Warning}", string.Format("Key '{0}' was not found in resources '{1}' for culture '{2}'.", Text, ResourceId, (_ci ?? CultureInfo.CurrentUICulture).Name));
            // An unknown key is only logged, and the property receives null.
            return translation;
        }
        if (translation.Contains(StringHelper.BoldStartIndexIdentifierKDI))
        {
            translation = translation.Replace(StringHelper.BoldStartIndexIdentifierKDI, ((char)(StringHelper.BoldStartIndexIdentifierASCI)).ToString());
        }
        // This runs on every found text; only text that still holds the bold marker afterwards
        // becomes formatted text below.
        translation = translation.Replace(StringHelper.SCHMexpKey, StringHelper.BreakNewKey);
        if (translation.Contains(StringHelper.BoldStartIndexIdentifierHEL))
        {
            return translation.DisplayLabelWithFormattedBoldText();
        }
        return translation;
    }
}
