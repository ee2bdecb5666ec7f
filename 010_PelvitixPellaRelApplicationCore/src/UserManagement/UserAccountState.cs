using System.Threading.Tasks;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// What the app knows of the signed-in patient's account. Each value is kept in the key-value
    /// storage, so it outlives the app.
    /// </summary>
    public class UserAccountState
    {
        private const string MessageBoxIdKey = "UserAccountState.MessageBoxId";
        private const string TenantIdKey = "UserAccountState.TenantId";
        private readonly IKeyValueStorage _keyValueStorage;

        /// <summary>
        /// Null takes the key-value storage of the application container.
        /// </summary>
        public UserAccountState(IKeyValueStorage keyValueStorage)
        {
            _keyValueStorage = keyValueStorage ?? ApplicationContainer.Resolve<IKeyValueStorage>();
        }

        /// <summary>
        /// The patient's mLife message box.
        /// </summary>
        public string MessageBoxId => _keyValueStorage.GetSecureValue<string>(MessageBoxIdKey);

        public string TenantId => _keyValueStorage.GetSecureValue<string>(TenantIdKey);

        public Task UpdateMessageBoxID(string messageBoxId)
        {
            _keyValueStorage.PutSecureValue(messageBoxId, MessageBoxIdKey);
            return Task.CompletedTask;
        }

        public Task UpdateTenantID(string tenantId)
        {
            _keyValueStorage.PutSecureValue(tenantId, TenantIdKey);
            return Task.CompletedTask;
        }
    }
}
