using System.Data.Entity.Migrations;

namespace MINEVEX.DAL.Migrations
{
	/// <summary>
	/// The schema follows the entities: automatic migrations bring the database up to the model.
	/// </summary>
	public sealed class Configuration : DbMigrationsConfiguration<AptEntities>
	{
		public Configuration()
		{
			AutomaticMigrationsEnabled = true;
		}
	}
}
