using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MINEVEX.Application.Extensions;
using System.Windows.Media;
using UFH.Application.Extensions;
using UFH.Application.Messages;
using UFH.Application.Messages.AppMessages;

namespace UFH.Application.Views
{
    /// <summary>
    /// A search box: its text filters the list of its own panel last named by a FilterMessage
    /// (a list sends one when it is shown), keeping the rows where one of the text properties
    /// holds it.
    /// </summary>
    public partial class SearchUserControl : UserControl
    {
        private ItemsControl _target;

        public SearchUserControl()
        {
            InitializeComponent();
            // Registered at once, as MainView does: the lists send their FilterMessage from their
            // own Loaded, which may come before this box's.
            MessageManager.Instance.RegisterListener(this);
        }

        [MessageReceiver]
        public void AcceptMessage(FilterMessage message)
        {
            var panel = this.GetVisualParent<DockPanel>();
            if (panel != null && (message.Target as Visual)?.IsDescendantOf(panel) != true)
                return;
            _target = message.Target as ItemsControl;
            ApplyFilter();
        }

        private void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            ApplyFilter();
        }

        private void ApplyFilter()
        {
            if (_target?.ItemsSource == null)
                return;
            var value = text.Text;
            CollectionViewSource.GetDefaultView(_target.ItemsSource).Filter = item => string.IsNullOrEmpty(value) ||
                item.GetType().GetProperties().Where(p => p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0)
                    .Any(p => ((string)p.GetValue(item)).ContainsString(value));
        }
    }
}
