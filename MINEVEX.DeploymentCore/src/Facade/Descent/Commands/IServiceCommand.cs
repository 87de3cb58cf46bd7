namespace MINEVEX.DeploymentCore.Facade.Descent.Commands
{
    /// <summary>
    /// The non-generic base lets commands run without knowing their response type.
    /// </summary>
    public interface IServiceCommand
    {
        void Execute();
    }

    public interface IServiceCommand<TResponse> : IServiceCommand
    {
        TResponse Response { get; }
    }
}
