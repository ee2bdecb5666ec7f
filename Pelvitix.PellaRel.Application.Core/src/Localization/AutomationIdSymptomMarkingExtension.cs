namespace Pelvitix.PellaRel.Application.Core.Localization;

/// <summary>
/// XAML <c>{sli:AutomationIdSymptomMarking Id}</c>: the AutomationId of a symptom marking element,
/// which is the id as written (ids are not translated).
/// </summary>
[ContentProperty(nameof(Id))]
[AcceptEmptyServiceProvider]
public class AutomationIdSymptomMarkingExtension : IMarkupExtension<string>
{
    public string Id { get; set; }

    public string ProvideValue(IServiceProvider serviceProvider) => Id ?? string.Empty;

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
