namespace Pelvitix.PellaRel.Application.Core.Services.Preferences;

/// <summary>
/// The app's preferences over the platform's preferences. Values are kept as text; a value that
/// is not text is kept in its invariant text form and read back as text.
/// </summary>
public class PellaRelPreferences : IPellaRelPreferences
{
    public object Get(string key, object defaultValue)
    {
        return Microsoft.Maui.Storage.Preferences.Default.ContainsKey(key)
            ? Microsoft.Maui.Storage.Preferences.Default.Get<string>(key, null)
            : defaultValue;
    }

    public void Set(string key, object value)
    {
        Microsoft.Maui.Storage.Preferences.Default.Set(key, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
    }

    public void Clear()
    {
        Microsoft.Maui.Storage.Preferences.Default.Clear();
    }

    public bool ContainsKey(string key)
    {
        return Microsoft.Maui.Storage.Preferences.Default.ContainsKey(key);
    }

    public void Remove(string key)
    {
        Microsoft.Maui.Storage.Preferences.Default.Remove(key);
    }
}
