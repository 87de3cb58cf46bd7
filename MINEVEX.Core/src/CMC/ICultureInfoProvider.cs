/*
 * Declares a single call that returns the culture as a string.
 */
namespace MINEVEX.Core.CMC
{
    public interface ICultureInfoProvider
    {
        string GetCulture();
    }
}
