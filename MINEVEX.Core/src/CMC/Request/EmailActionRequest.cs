/*
 * RequestBuilder sends this under "ea", turning an enum value into its integer.
 */
namespace MINEVEX.Core.CMC.Request
{
    public class EmailActionRequest: IEmailActionRequest
    {
        public EmailAction EmailAction { get; set; }
    }
}
