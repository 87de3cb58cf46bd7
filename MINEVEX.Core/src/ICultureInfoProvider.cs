/*
 * Declares a single call that returns the culture as a string.
 */
namespace MINEVEX.Core
{
    public interface ICultureInfoProvider
    {
        string GetCulture();
    }
}
