/*
 * WPF helpers for building a menu item's header template in code and for deferred keyboard focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;

namespace UFH.Application.Extensions
{
    public static class UserControlExtensions
    {
        /// <summary>
        /// Builds the header template in code. It is a TextBlock whose Text uses an empty Binding,
        /// so it shows the header string itself, with a 5-unit top and bottom margin and size-15
        /// Segoe UI text.
        /// </summary>
        public static void CreateHeaderDataTemplate(this RadMenuItem menuItem, string header)
        {
            var headerTemplate = new DataTemplate();
            var itemTemplateFactory = new FrameworkElementFactory(typeof(TextBlock));
            itemTemplateFactory.SetValue(TextBlock.MarginProperty, new Thickness(0, 5, 0, 5));
            itemTemplateFactory.SetBinding(TextBlock.TextProperty, new Binding());
            itemTemplateFactory.SetValue(TextBlock.FontSizeProperty, 15.00);
            itemTemplateFactory.SetValue(TextBlock.FontFamilyProperty, new FontFamily("Segoe UI"));
            

            headerTemplate.VisualTree = itemTemplateFactory;
            menuItem.HeaderTemplate = headerTemplate;
            menuItem.Header = header;
        }

        /// <summary>
        /// Focus is queued on the element's dispatcher at Render priority instead of being set at
        /// once, so this method returns before focusing. Elements that are not focusable are
        /// skipped silently.
        /// </summary>
        public static void DelayedFocus(this UIElement uiElement)
        {
            uiElement.Dispatcher.BeginInvoke(
                new System.Action(() =>
                {
                    if (uiElement.Focusable)
                    {
                        uiElement.Focus();
                        Keyboard.Focus(uiElement);
                        // For a TextBox, the caret goes after the last character so typing
                        // continues at the end.
                        if (uiElement is TextBox)
                            ((TextBox)uiElement).CaretIndex = ((TextBox)uiElement).Text.Length;
                    }
                }),
                System.Windows.Threading.DispatcherPriority.Render);
        }
    }
}
