using System.Globalization;

namespace MINEVEX.DeploymentCore.Messages
{
    public interface IMessageTranslator
    {
        /// <summary>
        /// Same name the collection's indexer takes as messageSourceName.
        /// </summary>
        string SourceName { get; }

        string Translate(string resourceId);
        string Translate(string resourceId, CultureInfo cultureInfo);
    }
}
