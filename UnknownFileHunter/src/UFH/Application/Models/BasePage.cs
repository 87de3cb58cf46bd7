using System.Windows;
using System.Windows.Controls;

namespace UFH.Application.Models
{
    /// <summary>
    /// Represents the base implementation for pages.
    /// </summary>
    public class BasePage : Page
    {
        /// <summary>
        /// Creates a new instance of the <see cref="BasePage"/>.
        /// </summary>
        public BasePage()
        {
            // Forwards the page's lifecycle to the view model's load and unload commands.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var model = DataContext as ViewModel;
            if (model != null)
            {
                model.ViewUnloadedCommand.Execute(null);
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // DataContext is read when the event fires. A context that is not a ViewModel is
            // ignored.
            var model = DataContext as ViewModel;
            if (model != null)
            {
                // WPF can raise Loaded again when the page re-enters the visual tree, so this
                // command can run more than once.
                model.ViewLoadedCommand.Execute(null);
            }
        }
    }
}
