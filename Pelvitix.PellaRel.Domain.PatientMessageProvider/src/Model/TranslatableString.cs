/*
 * An immutable text value with a flag saying whether it still needs translation. The flag defaults
 * to false.
 */
namespace Pelvitix.PellaRel.Domain.PatientMessageProvider.PatientMessaging.Model
{
    public class TranslatableString
    {
        public TranslatableString(string value, bool needTranslation = false)
        {
            Value = value;
            NeedTranslation = needTranslation;
        }

        public string Value { get; }

        public bool NeedTranslation { get; }
    }
}
