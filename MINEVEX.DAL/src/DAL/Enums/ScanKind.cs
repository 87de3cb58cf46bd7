namespace MINEVEX.DAL.Enums
{
    /// <summary>
    /// Вид проверки.
    /// </summary>
    public enum ScanKind
    {
        /// <summary>
        /// Быстрая проверка.
        /// </summary>
        Quick = 0,

        /// <summary>
        /// Полная проверка.
        /// </summary>
        Full = 1,

        /// <summary>
        /// Выборочная проверка.
        /// </summary>
        Custom = 2
    }
}
