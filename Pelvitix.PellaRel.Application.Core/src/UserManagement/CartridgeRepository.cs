/*
 * Keeps the single saved CareLink cartridge in the domain repository. Reads take the first entry,
 * and a save replaces the whole table.
 */
using System.Linq;
using Pelvitix.PellaRel.Domain.UserManagement.Model;
using Pelvitix.PellaRel.Infrastructure.Repository;
using Pelvitix.PellaRel.Infrastructure.Utilities.ApplicationContainer;

namespace Pelvitix.PellaRel.Domain.UserManagement
{
    /// <summary>
    /// The saved CareLink cartridge; there is at most one.
    /// </summary>
    public static class CartridgeRepository
    {
        /// <summary>
        /// The repository is resolved anew on each access.
        /// </summary>
        private static IRepository Repository => ApplicationContainer.Resolve<IRepositoryFactory>().GetRepository(RepositoryContext.DomainContext);

        public static CareLinkCartridge GetCarelinkCartridgeFromRepository()
        {
            // Returns null when nothing is saved.
            return Repository.GetAllEntries<CareLinkCartridge>().FirstOrDefault();
        }

        public static void SaveCarelinkCartridgeToRepository(CareLinkCartridge cartridge)
        {
            var repository = Repository;
            // Creating the table before clearing it lets a save work the first time it runs.
            repository.CreateDatabaseTable<CareLinkCartridge>();
            // Clearing first keeps at most one cartridge. Passing null only clears, which leaves
            // the patient signed out.
            repository.ClearAllEntries<CareLinkCartridge>();
            if (cartridge != null)
            {
                repository.InsertOrUpdateEntry(cartridge);
            }
        }
    }
}
