/*
 * Three one-way WPF value converters turn a bound scan status or directory item type into a
 * display value for XAML bindings. The two opacity converters compare the bound value with the
 * case named by the string ConverterParameter. They return 1 on a match and 0 otherwise, so
 * overlapping elements bound to the same value each show only for their own case. The brush
 * converter instead picks one of its brush properties, which are set where the converter is
 * declared, according to the scan status.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using MINEVEX.Application.Models;
using UFH.Application.Models;

namespace MINEVEX.Application.Converters
{
    public class ScanStageToOpacityConverter : IValueConverter
    {
        /// <summary>
        /// The value must be a ScanStatus, or the cast throws InvalidCastException, and parameter
        /// names are compared case-sensitively, so "offline" falls through to 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each parameter names one indicator; it is fully opaque only when the status matches,
            // so stacked indicators show one at a time.
            var stages = (ScanStatus)value;
            // A missing ConverterParameter casts to null, which matches no name and yields 0,
            // while a non-string parameter throws InvalidCastException.
            string waitingElement = (string)parameter;

            if (waitingElement == "OperationCompleted")
            {
                // Matching relies on ScanStatus equality against a freshly built instance.
                if (stages.Equals(new ScanStatus(ScanStatusEnum.Completed)))
                {
                    // The literal 1d keeps the boxed result a double, the type the Opacity
                    // property holds.
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }
            
            if (waitingElement == "OperationFailed")
            {
                if (stages.Equals(new ScanStatus(ScanStatusEnum.Failed)))
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            if (waitingElement == "OperationCanceled")
            {
                if (stages.Equals(new ScanStatus(ScanStatusEnum.Canceled)))
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            // For example, with an Offline status an element passing "Offline" gets 1 while one
            // passing "InProgress" gets 0.
            if (waitingElement == "Offline")
            {
                if (stages.Equals(new ScanStatus(ScanStatusEnum.Offline)))
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            if (waitingElement == "InProgress")
            {
                if (stages.Equals(new ScanStatus(ScanStatusEnum.InProgress)))
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            // Unknown parameters leave the indicator hidden.
            return 0d;
        }

        /// <summary>
        /// Writing back is not supported, so the binding must be one-way; a two-way binding would
        /// throw here when the target changes.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    public class DirectoryItemTypeToOpacityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string waitingElement = (string)parameter;
            // Parameter names the item type whose icon this is; only the matching icon is shown
            // and unknown names are hidden.
            var directoryItem = (DirectoryItemType)value;

            if (waitingElement == "Root")
            {
                // Unlike ScanStatus, DirectoryItemType is compared with == directly rather than
                // through Equals on a new instance.
                if (directoryItem == DirectoryItemType.Root)
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            if (waitingElement == "OrgUnit")
            {
                if (directoryItem == DirectoryItemType.OrgUnit)
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            if (waitingElement == "Computer")
            {
                if (directoryItem == DirectoryItemType.Computer)
                {
                    return 1d;
                }
                else
                {
                    return 0d;
                }
            }

            // Reached only for a parameter other than the three listed names.
            return 0d;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Offline and in-progress statuses, and any status not listed, both get ProgressBrush;
    /// OfflineBrush is never returned.
    /// </summary>
    public class ScanStageToBrushConverter : IValueConverter
    {
        public Brush OfflineBrush { get; set; }
        public Brush ProgressBrush { get; set; }
        public Brush CompletedBrush { get; set; }
        public Brush FailedBrush { get; set; }
        public Brush CanceledBrush { get; set; }

        /// <summary>
        /// Checks run Completed, Failed, Canceled in turn and the first match returns; each brush
        /// is returned as set, so an unset one yields null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var scanStatus = (ScanStatus)value;

            if (scanStatus.Equals(new ScanStatus(ScanStatusEnum.Completed)))
                return CompletedBrush;
            if (scanStatus.Equals(new ScanStatus(ScanStatusEnum.Failed)))
                return FailedBrush;
            if (scanStatus.Equals(new ScanStatus(ScanStatusEnum.Canceled)))
                return CanceledBrush;

            return ProgressBrush;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
