using System.Linq;
using System.Data.Entity;
using MINEVEX.DAL;
using MINEVEX.DAL.Entities;

namespace MINEVEX.Core.Storage.Repositories
{
    /// <summary>
    /// Email Entity Repository
    /// </summary>
    internal sealed class EmailsRepository : MINEVEX.DAL.Storage.Core.Repository<AptEntities, Email, Email>, IEmailRepository
    {
        /// <summary>
        /// Constructor. Initializes a new instance of EmailsRepository class.
        /// </summary>
        public EmailsRepository(AptEntities dbContext)
            : base(dbContext)
        {
        }

        /// <summary>
        /// Gets the entity object base query with relational data.
        /// </summary>
        public override IQueryable<Email> EntityQuery
        {
            // No related data is included, so the base query and DbSet are the same.
            get { return DbContext.Emails; }
        }

        /// <summary>
        /// Gets the data readable DbSet object.
        /// </summary>
        protected override DbSet<Email> DbSet
        {
            // Same set as EntityQuery; writes through it reach the Emails table.
            get { return DbContext.Emails; }
        }
    }
}
