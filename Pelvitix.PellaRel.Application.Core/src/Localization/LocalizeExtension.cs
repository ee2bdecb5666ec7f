namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// XAML <c>{sli:Localize Key}</c>: the translation of the key, as a string.
/// </summary>
[ContentProperty(nameof(Key))]
[AcceptEmptyServiceProvider]
public class LocalizeExtension : IMarkupExtension<string>
{
    public string Key { get; set; }

    public string ProvideValue(IServiceProvider serviceProvider) => TranslateExtensionForViewModel.Localize(Key);

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
