/*
 * Drives a checkable folder tree and three scan buttons for a local-scan screen, passing tree
 * actions to the StartScanLocalViewModel held in DataContext. Folders load their children lazily:
 * expanding one runs ExpandCommand, and its completion callback binds the loaded items. Checks and
 * unchecks go to CheckItemCommand and UncheckItemCommand, and _checkLevel keeps automatic checks
 * of ancestors shown as indeterminate. The scan buttons only raise whichever handler the host
 * assigned to QuickScanAction, FullScanAction or CustomScanAction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using MINEVEX.Application.Models;
using UFH.Application.Models;
using Telerik.Windows;
using Telerik.Windows.Controls;
using MINEVEX.Common;
using System.Windows.Controls.Primitives;
using System.Windows.Automation.Peers;
using System.Windows.Input;
using Telerik.Windows.Controls.GridView;
using System.Linq;
using System.Windows.Automation;

namespace MINEVEX.Application
{
    /// <summary>
    /// Interaction logic for StartScanLocalView.xaml
    /// </summary>
    public partial class StartScanLocalView : UserControl
    {
        public StartScanLocalViewModel ViewModel
        {
            get { return (StartScanLocalViewModel) DataContext; }
        }

        public StartScanLocalView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tree level of the item the user is checking, or -1 when no user check is pending; set in
        /// OnPreviewChecked and reset by a user-initiated check in OnChecked.
        /// </summary>
        private int _checkLevel = -1;
        /// <summary>
        /// One ToolTip instance shared by every button that uses Button_MouseEnter.
        /// </summary>
        private ToolTip _tooltip = new ToolTip();

        public RoutedEventHandler QuickScanAction { get; set; }

        public RoutedEventHandler FullScanAction { get; set; }

        public RoutedEventHandler CustomScanAction { get; set; }

        private void OnLoadOnDemand(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            RadTreeViewItem treeViewItem = e.OriginalSource as RadTreeViewItem;
            ViewModel.ExpandCommand.Execute(new ExpandCommandContext()
            {
                DirectoryItem = treeViewItem.Item,
                TreeItem = treeViewItem,
                Completed = OnExpandCompleted
            });
        }

        private void OnExpandCompleted(ExpandCommandContext context)
        {
            var item = (RadTreeViewItem) context.TreeItem;
            var directoryItem = (FolderItem) context.DirectoryItem;

            item.ItemsSource = directoryItem.Items;
            // Turning load-on-demand off keeps the tree from requesting an already filled folder
            // again.
            item.IsLoadOnDemandEnabled = false;
        }

        private void OnItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            e.PreparedItem.Focusable = false;
        }

        private void OnChecked(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var treeViewItem = (RadTreeViewItem) e.OriginalSource;

            // Example: the user checks a level-2 item, so _checkLevel is 2. An automatic check
            // reaching a level-1 or level-0 ancestor is then shown as indeterminate and not sent
            // to the view model, while automatic checks on deeper items are forwarded.
            if (!((RadTreeViewCheckEventArgs) e).IsUserInitiated && _checkLevel > -1 && treeViewItem.Level < _checkLevel)
            {
                if (treeViewItem.CheckState != ToggleState.Indeterminate)
                    treeViewItem.CheckState = ToggleState.Indeterminate;
            }
            else
            {
                if (((RadTreeViewCheckEventArgs) e).IsUserInitiated)
                    _checkLevel = -1;

                ViewModel.CheckItemCommand.Execute(treeViewItem.Item);
            }
        }

        private void OnPreviewChecked(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var treeViewItem = (RadTreeViewItem) e.OriginalSource;

            // The level is recorded only when none is pending, so a pending level stays until
            // OnChecked resets it.
            if (((RadTreeViewCheckEventArgs) e).IsUserInitiated && _checkLevel == -1)
                _checkLevel = treeViewItem.Level;
        }

        private void OnUnchecked(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            var treeViewItem = (RadTreeViewItem) e.OriginalSource;
            VerifyParents(treeViewItem);
        }

        /// <summary>
        /// Unchecks the item in the view model, then walks up while the parent is indeterminate,
        /// turning a parent off once every RadTreeViewItem under it is off. It stops at the first
        /// parent in another state and always returns null.
        /// </summary>
        private RadTreeViewItem VerifyParents(RadTreeViewItem item)
        {
            if (item == null)
                return null;

            ViewModel.UncheckItemCommand.Execute(item.Item);

            var parent = item.ParentItem;

            if (parent != null && parent.CheckState == ToggleState.Indeterminate)
            {
                if (parent.ChildrenOfType<RadTreeViewItem>().All(a => a.CheckState == ToggleState.Off))
                    parent.CheckState = ToggleState.Off;

                return VerifyParents(parent);
            }

            return null;
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            var btn = sender as Button;
            // The tooltip is assigned only when the property is unset, so a tooltip already on the
            // button is kept.
            if (btn.GetValue(StartScanView.ToolTipHelper.ToolTipProperty) == null)
                btn.SetValue(StartScanView.ToolTipHelper.ToolTipProperty, _tooltip);
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            var btn = sender as Button;
            // The property is cleared on leave, so the shared ToolTip hangs on at most the button
            // under the pointer.
            btn.SetValue(StartScanView.ToolTipHelper.ToolTipProperty, null);
        }

        private void OnFullClick(object sender, RoutedEventArgs e)
        {
            FullScanAction?.Invoke(sender, e);
        }

        private void OnQuickClick(object sender, RoutedEventArgs e)
        {
            QuickScanAction?.Invoke(sender, e);
        }

        private void OnCustomClick(object sender, RoutedEventArgs e)
        {
            CustomScanAction?.Invoke(sender, e);
        }
    }
}
