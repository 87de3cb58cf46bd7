/*
 * Declares a single call that returns a SystemInfo.
 */
namespace MINEVEX.Core.CMC
{
    public interface ISystemInfoProvider
    {
        SystemInfo GetSystemInfo();
    }
}
