/*
 * Event data telling handlers whether a quick scan was requested.
 */
using System;

namespace UFH.Application
{
    public class StartScanEventArgs : EventArgs
    {
        public bool IsQuickScan
        {
            get;
            set;
        }
    }
}
