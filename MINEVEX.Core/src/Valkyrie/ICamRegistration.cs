/*
 * Registration credentials: license id, user name and password, plus an IsEmpty flag.
 */
namespace MINEVEX.Core.Valkyrie
{
    public interface ICamRegistration
    {
        bool IsEmpty { get; }

        string LicenseId { get; }

        string Password { get; }

        string UserName { get; }
    }
}
