namespace MINEVEX.DeploymentCore.Facade.Descent.Commands
{
    /// <summary>
    /// new() requires TResponse to have a public parameterless constructor; one overload takes a
    /// request object.
    /// </summary>
    public interface ICommandFactory
    {
        IServiceCommand<TResponse> CreateCommand<TResponse>(object request) where TResponse : new();
        IServiceCommand<TResponse> CreateCommand<TResponse>() where TResponse : new();
    }
}
