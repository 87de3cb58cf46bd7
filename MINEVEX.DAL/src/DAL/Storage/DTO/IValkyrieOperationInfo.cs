using System;

namespace MINEVEX.DAL.Storage.DTO
{
    /// <summary>
    /// Cloud session details shown alongside an operation summary.
    /// </summary>
    public interface IValkyrieOperationInfo
    {
        string ApiKey { get; set; }

        string ScanId { get; set; }

        /// <summary>
        /// Время завершения анализа, зафиксированное по завершении анализа. Совпадает с Finished в состоянии с ошибками
        /// </summary>
        DateTime? FinishedOnUi { get; set; }
    }
}
