namespace MINEVEX.DAL.Storage.Core
{
    /// <summary>
    /// Represents strategy used in resolution of concurrency conflicts.
    /// </summary>
    public enum ConcurrencyResolutionStrategy
    {
        /// <summary>
        /// This element indicates that the default behaviour... throw exception.
        /// </summary>
        ThrowException,

        /// <summary>
        /// This element indicates that the client side values should be used in resolution of concurrency conflicts.
        /// </summary>
        ClientWins,

        /// <summary>
        /// This element indicates that the store side values should be used in resolution of concurrency conflicts.
        /// </summary>
        StoreWins
    }
}
