namespace MINEVEX.DeploymentCore.Messages
{
    public interface IMessageTranslatorCollection
    {
        IMessageTranslator this[string messageSourceName] { get;}
    }
}
