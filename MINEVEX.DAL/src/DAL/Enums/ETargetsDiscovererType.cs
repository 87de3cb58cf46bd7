namespace MINEVEX.DAL.Enums
{
    /// <summary>
    /// How the scanned computers were found; stored as int on the operation.
    /// </summary>
    public enum ETargetsDiscovererType
    {
        /// <summary>
        /// Поиск компьютеров в Active Directory доменах.
        /// </summary>
        ActiveDirectory = 0,

        /// <summary>
        /// Поиск компьютеров по сетевым адресам.
        /// </summary>
        NetworkAddresses = 1,

        /// <summary>
        /// Поиск компьютеров в рабочей группе.
        /// </summary>
        Workgroup = 2,

        /// <summary>
        /// Обнаружение цели.
        /// </summary>
        AutoDiscovery = 3,

        /// <summary>
        /// Локальный компьютер.
        /// </summary>
        LocalComputer = 4
    }
}
