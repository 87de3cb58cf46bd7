using System;
using System.Globalization;
using System.Linq;

namespace MINEVEX.DeploymentCore.Messages
{
    /// <summary>
    /// A ResourceText used as a format, with its arguments; the text is made when it is shown.
    /// </summary>
    public sealed class FormattedText
    {
        public static readonly FormattedText Empty = new FormattedText(ResourceText.Empty);

        public FormattedText(ResourceText format, params object[] args)
        {
            Format = format;
            Arguments = args ?? new object[0];
        }

        public ResourceText Format { get; }

        public object[] Arguments { get; }

        public override string ToString()
        {
            var format = Format.ToString();
            return Arguments.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, Arguments.Select(a => a?.ToString()).ToArray<object>());
        }
    }
}
