namespace MINEVEX.Valkyrie
{
    /// <summary>
    /// Object which contains info about actual analyse operation.
    /// </summary>
    public class ValkyrieAnalyseOperationContext
    {
        /// <summary>
        /// Plain mutable holder; nothing here requires the three values to describe the same file.
        /// </summary>
        public ValkyrieFileInfo ValkyrieFileInfo { get; set; }

        public string AnalysisId { get; set; }

        /// <summary>
        /// Sha1 hash.
        /// </summary>
        public string HashSha1 { get; set; }
    }
}
