/*
 * Event data for a cancellation, with a settable flag that marks whether a proxy error is
 * involved.
 */
using MINEVEX.Core;
using System;
using UFH.Application.Models;

namespace MINEVEX.Application.Services.EventArgs
{
    public class CancelEventArgs : System.EventArgs
    {
        public CancelEventArgs(bool isProxyError)
        {
            IsProxyError = isProxyError;
        }

        public bool IsProxyError { get; set; }
    }
}
