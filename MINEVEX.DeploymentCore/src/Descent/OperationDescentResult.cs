using MINEVEX.DeploymentCore.Messages;

namespace MINEVEX.DeploymentCore.Descent
{
    public class OperationDescentResult : IOperationDescentResult
    {
        /// <summary>
        /// Every field is set once here and exposed read-only, so a result cannot change after it
        /// is built.
        /// </summary>
        public OperationDescentResult(bool succeeded, FormattedText statusMessage, FormattedText shortStatusMessage, string errorCode, string systemMessage, int systemCode, bool isCanceled)
        {
            Succeeded = succeeded;
            StatusMessage = statusMessage;
            ShortStatusMessage = shortStatusMessage;
            ErrorCode = errorCode;
            SystemMessage = systemMessage;
            SystemCode = systemCode;
            IsCanceled = isCanceled;
        }

        /// <summary>
        /// Cancellation is reported apart from Succeeded; this class does not tie the two flags
        /// together.
        /// </summary>
        public bool IsCanceled { get; }

        public bool Succeeded { get; }
        public FormattedText StatusMessage { get; }
        public FormattedText ShortStatusMessage { get; }
        public string ErrorCode { get; }
        public string SystemMessage { get; }
        public int SystemCode { get; }
    }
}
