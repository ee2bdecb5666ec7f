/*
 * Preference store with string keys and untyped object values, so callers must cast what Get
 * returns.
 */
namespace Pelvitix.PellaRel.Application.Core.Services.Preferences;

public interface IPellaRelPreferences
{
    object Get(string key, object defaultValue);
    void Set(string key, object value);
    void Clear();
    bool ContainsKey(string key);
    void Remove(string key);
}
