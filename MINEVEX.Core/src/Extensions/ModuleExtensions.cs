using MINEVEX.Core.Apt;
using MINEVEX.Core.Descent.Apt;
using MINEVEX.DAL.Enums;

namespace MINEVEX.Core.Extensions
{
    public static class ModuleExtensions
    {
        public static MINEVEX.DAL.Entities.Module MapModule(this IModule file, int operationResultId, VerdictSource verdictSource)
        {
            return Mapper.MapModule(file, operationResultId, verdictSource);
        }
    }
}
