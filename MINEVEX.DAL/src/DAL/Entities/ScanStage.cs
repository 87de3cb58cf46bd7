using System.ComponentModel.DataAnnotations;

namespace MINEVEX.DAL.Entities
{
    /// <summary>
    /// Стадии проверки.
    /// </summary>
    public enum ScanStage
    {
        /// <summary>
        /// Неопределенное состояние.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Ожидание выполнения.
        /// </summary>
        Pending = 1,

        /// <summary>
        /// Проверка подключения.
        /// </summary>
        Connecting = 2,

        /// <summary>
        /// Копирование файла сканера.
        /// </summary>
        CopyingScanner = 3,

        /// <summary>
        /// Конфигурация сканера.
        /// </summary>
        ConfiguringScanner = 4,

        /// <summary>
        /// Запуск сканера.
        /// </summary>
        StartingScanner = 5,

        /// <summary>
        /// Выполняется проверка.
        /// </summary>
        ScanInProgress = 6,

        /// <summary>
        /// Проверка выполнена.
        /// </summary>
        ScanCompleted = 7,

        /// <summary>
        /// Ошибка при проверке в связи с чем проверка не может быть выполнена.
        /// </summary>
        ScanFailed = 8,

        /// <summary>
        /// Получение результатов проверки.
        /// </summary>
        ScanResultsObtaning = 9,

        /// <summary>
        /// Получены результаты проверки.
        /// </summary>
        ScanResultsObtaned = 10,

        /// <summary>
        /// Обработка результатов проверки.
        /// </summary>
        ScanResultsProcessing = 11,

        /// <summary>
        /// Операция проверки спуска на один уровень завершена.
        /// </summary>
        DescentOperationCompleted = 12,

        /// <summary>
        /// Операция проверки завершена с ошибкой.
        /// </summary>
        OperationFailed = 13,

        /// <summary>
        /// Операция проверки отменена.
        /// </summary>
        OperationCanceled = 14,

        /// <summary>
        /// Операция проверки завершена.
        /// </summary>
        OperationCompleted = 15,

        /// <summary>
        /// Операция в рамках удаленной проверки завершена.
        /// </summary>
        RemoteOperationCompleted = 16,

        /// <summary>
        /// Операция проверки отменяется.
        /// </summary>
        OperationCancelling = 17
    }
}
