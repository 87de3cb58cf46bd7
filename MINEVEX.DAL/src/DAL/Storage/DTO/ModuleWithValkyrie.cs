/*
 * Module carrying an extra ValkyrieFileInfo, so both travel together.
 */
using MINEVEX.DAL.Entities;

namespace MINEVEX.DAL.Storage.DTO
{
	public class ModuleWithValkyrie : Module
	{
		#region Properties

		public ValkyrieFileInfo ValkyrieDetails { get; set; }

		#endregion
	}
}
