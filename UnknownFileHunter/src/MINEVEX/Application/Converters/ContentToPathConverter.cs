/*
 * Builds three path segments sized to a ContentPresenter's rendered width: a line down to the
 * bottom-left, a line along the bottom, then a Bezier curve rising to the top.
 */
using MINEVEX.Application.MarkupExtensions;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MINEVEX.Application.Converters
{
    public class ContentToPathConverter : ConverterMarkupExtension<ContentToPathConverter>
    {
        public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            PathSegmentCollection line = new PathSegmentCollection(3);
            // The bound value must be the ContentPresenter itself. The segments reflect its
            // ActualWidth only at the moment of conversion.
            ContentPresenter cp = (ContentPresenter)value;

            double height = 30;
            // Width is padded by 15%. An ActualWidth of 100 gives w = 115, so the bottom line ends
            // at (115, 30), and the curve ends at (145, 0) with its first control point at (133,
            // 30).
            double w = cp.ActualWidth * 1.15;

            line.Add(new LineSegment(new Point(0, height), true));
            line.Add(new LineSegment(new Point(w, height), true));
            line.Add(new BezierSegment(new Point(w + 0.6 * height, height),
                new Point(w + height, 0),
                new Point(w + height, 0), true));

            return line;
        }

        public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
