/*
 * Event data that carries an exception to handlers; the Error property can also be reassigned.
 */
using System;

namespace MINEVEX.Application.Services.EventArgs
{
    public class ErrorEventArgs : System.EventArgs
    {
        public ErrorEventArgs(Exception error)
        {
            Error = error;
        }

        public Exception Error { get; set; }
    }
}
