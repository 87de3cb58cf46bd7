namespace MINEVEX.Common
{
/// <summary>
/// Marks a service that the composition hands out.
/// </summary>
public interface IService
{
}
}
