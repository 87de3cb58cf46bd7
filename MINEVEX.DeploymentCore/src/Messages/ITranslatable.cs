namespace MINEVEX.DeploymentCore.Messages
{
    /// <summary>
    /// Lets one object pick a translator per message source when formatting.
    /// </summary>
    internal interface ITranslatable
    {
        string ToString(IMessageTranslatorCollection messageTranslatorCollection);
    }
}
