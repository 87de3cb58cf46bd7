namespace MINEVEX.Application.Extensions
{
    public static class PortValidationExtensions
    {
        public static string ValidateTCP(this string value, out bool hasError)
        {
            hasError = false;
            ulong port = 0;
            // A failed parse leaves port at zero, so non-numeric text passes unless empty; only
            // empty input and values above 65535 are errors.
            ulong.TryParse(value, out port);
            if (string.IsNullOrEmpty(value))
            {
                hasError = true;
                return "Please specify TCP Port";
            }
            // Example: "70000" parses to 70000 and is rejected; "-1" fails to parse and passes as
            // zero.
            if (port > 65535)
            {
                hasError = true;
                return "TCP Port should not be greater than 65535";
            }

            return string.Empty;
        }

        public static string ValidateUDP(this string value, out bool hasError)
        {
            hasError = false;
            ulong port = 0;
            ulong.TryParse(value, out port);
            if (string.IsNullOrEmpty(value))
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
