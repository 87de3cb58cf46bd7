using System.Windows;
using System.Windows.Controls;
using UFH.Application.Models;

namespace MINEVEX.Application.Models
{
    /// <summary>
    /// Represents the base class for UserControls.
    /// </summary>
    public class BaseView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseView"/> class.
        /// </summary>
        public BaseView()
        {
            // Forwards the control's lifecycle to the view model's load and unload commands.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // DataContext is read when the event fires, so a view model assigned after
            // construction is still picked up. A context that is not a ViewModel is ignored.
            var model = DataContext as ViewModel;
            if (model != null)
            {
                // WPF can raise Loaded again when the control re-enters the visual tree, so this
                // command can run more than once.
                model.ViewLoadedCommand.Execute(null);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var model = DataContext as ViewModel;
            if (model != null)
            {
                model.ViewUnloadedCommand.Execute(null);
            }
        }
    }
}
