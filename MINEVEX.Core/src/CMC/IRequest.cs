namespace MINEVEX.Core.CMC
{
    /// <summary>
    /// A usage event's values; RequestBuilder sends its properties as the event's fields.
    /// </summary>
    public interface IRequest
    {
    }
}
