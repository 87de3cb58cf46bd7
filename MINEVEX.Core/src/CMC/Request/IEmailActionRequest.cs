/*
 * Declares a request that carries whether the email was saved or edited.
 */
namespace MINEVEX.Core.CMC.Request
{
    public interface IEmailActionRequest : IRequest
    {
        EmailAction EmailAction { get; set; }
    }
}
