/*
 * Case-insensitive substring test for filtering. A null or empty search term matches everything,
 * while a null or empty target matches no other term.
 */
namespace MINEVEX.Application.Extensions
{
    public static class SearchExtensions
    {
        public static bool ContainsString(this string target, string value)
        {
            if (string.IsNullOrEmpty(value))
                return true;
            if (string.IsNullOrEmpty(target))
                return false;

            return target.ToLower().Contains(value.ToLower());
        }
    }
}
