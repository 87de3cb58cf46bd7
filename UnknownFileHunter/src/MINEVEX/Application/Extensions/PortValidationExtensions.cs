/*
 * Extension methods check a port number typed as text, returning a message for display and
 * reporting failure through the out flag.
 */
namespace MINEVEX.Application.Extensions
{
    public static class PortValidationExtensions
    {
        public static string ValidateTCP(this string value, out bool hasError)
        {
            hasError = false;
            ulong port = 0;
            // Empty input, text that is not a number (such as "-1") and values above 65535 are
            // errors.
            if (!ulong.TryParse(value, out port))
            {
                hasError = true;
                return "Please specify TCP Port";
            }
            // Only the upper bound is checked, so "0" through "65535" pass with an empty message
            // and hasError false.
            if (port > 65535)
            {
                hasError = true;
                return "TCP Port should not be greater than 65535";
            }

            return string.Empty;
        }

        /// <summary>
        /// Same rules as ValidateTCP, differing only in the message text.
        /// </summary>
        public static string ValidateUDP(this string value, out bool hasError)
        {
            hasError = false;
            ulong port = 0;
            if (!ulong.TryParse(value, out port))
            {
                hasError = true;
                return "Please specify UDP Port";
            }
            if (port > 65535)
            {
                hasError = true;
                return "UDP Port should not be greater than 65535";
            }

            return string.Empty;
        }
    }
}
