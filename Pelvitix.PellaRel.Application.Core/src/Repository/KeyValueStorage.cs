using Newtonsoft.Json;

namespace Pelvitix.PellaRel.Infrastructure.Repository
{
    public interface IKeyValueStorage
    {
        /// <summary>
        /// The value stored under the key, or the type's default when there is none.
        /// </summary>
        T GetSecureValue<T>(string key);

        void PutSecureValue<T>(T value, string key);
    }

    /// <summary>
    /// Values kept in the platform's secure storage, written as JSON.
    /// </summary>
    public class KeyValueStorage : IKeyValueStorage
    {
        public T GetSecureValue<T>(string key)
        {
            var json = SecureStorage.Default.GetAsync(key).GetAwaiter().GetResult();
            return json == null ? default : JsonConvert.DeserializeObject<T>(json);
        }

        public void PutSecureValue<T>(T value, string key)
        {
            SecureStorage.Default.SetAsync(key, JsonConvert.SerializeObject(value)).GetAwaiter().GetResult();
        }
    }
}
