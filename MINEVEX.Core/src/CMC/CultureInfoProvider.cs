/*
 * Returns the current thread culture's name, such as "en-US".
 */
using System.Globalization;

namespace MINEVEX.Core.CMC
{
    public class CultureInfoProvider : ICultureInfoProvider
    {
        public string GetCulture()
        {
            return CultureInfo.CurrentCulture.Name;
        }
    }
}
