using System;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Controls;
using UFH.Application.Attributes;

namespace UFH.Application.Extensions
{
    public static class AssemblyExtensions
    {
        public static string GetEULAVersionAttribute(this Assembly assembly)
        {
            return assembly.GetCustomAttribute<EULAVersionAttribute>()?.Version;
        }
    }

    public static class ExceptionExtensions
    {
        /// <summary>
        /// An exception's message with those of its inner exceptions, one a line; anything else
        /// as its text.
        /// </summary>
        public static string GetFullMessage(this object error)
        {
            if (!(error is Exception exception))
                return error?.ToString();
            var text = new StringBuilder(exception.Message);
            for (var inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                text.AppendLine().Append(inner.Message);
            }
            return text.ToString();
        }
    }

    public static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest visual ancestor of the type, the element itself included.
        /// </summary>
        public static T GetVisualParent<T>(this DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return (T)element;
        }
    }

    public static class MenuItemExtensions
    {
        public static void CreateDetailsHeader(this RadMenuItem menuItem)
        {
            menuItem.CreateHeaderDataTemplate("Details");
        }

        /// <summary>
        /// The item shows only while it can be used (its command can run).
        /// </summary>
        public static void SetVisibilityBinding(this RadMenuItem menuItem)
        {
            menuItem.SetBinding(UIElement.VisibilityProperty, new Binding(nameof(UIElement.IsEnabled)) { RelativeSource = RelativeSource.Self, Converter = new BooleanToVisibilityConverter() });
        }
    }
}
