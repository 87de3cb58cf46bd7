namespace MINEVEX.Common
{
public interface IDependencyLocatorModule
{
    void RegisterDependencies(ICompositionHelper resolver);
}
}
