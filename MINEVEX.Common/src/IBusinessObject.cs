namespace MINEVEX.Common
{
/// <summary>
/// Marks an object that can travel in a change notification.
/// </summary>
public interface IBusinessObject
{
}
}
