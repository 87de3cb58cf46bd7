/*
 * Code-behind for a lazily loaded directory tree used to pick scan targets. A node's children are
 * fetched only when it is expanded, through the view model's ExpandCommand, and a callback binds
 * them to the node and turns off further loading. Computer nodes are leaves, and the root starts
 * expanded. Check and uncheck events are turned into view model commands based on each node's
 * current check state.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using UFH.Application.Models;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for StartScanByDomainView.xaml
    /// </summary>
    public partial class StartScanByDomainView : UserControl
    {
        public StartScanByDomainView()
        {
            InitializeComponent();
        }

        public StartScanDomainViewModel ViewModel
        {
            get { return (StartScanDomainViewModel)DataContext; }
        }

        private void OnLoadOnDemand(object sender, RadRoutedEventArgs e)
        {
            var treeItem = e.OriginalSource as RadTreeViewItem;
            // The tree item is passed along with its data so that OnExpandCompleted can bind the
            // loaded children back to the same node.
            ViewModel.ExpandCommand.Execute(new ExpandCommandContext
            {
                DirectoryItem = treeItem.Item,
                TreeItem = treeItem,
                Completed = OnExpandCompleted
            });
        }

        private void OnExpandCompleted(ExpandCommandContext context)
        {
            var treeItem = (RadTreeViewItem) context.TreeItem;
            var directoryItem = (DirectoryItem) context.DirectoryItem;

            treeItem.ItemsSource = directoryItem.Items;
            // Turning load-on-demand off after binding keeps the node from asking for its children
            // again on the next expand.
            treeItem.IsLoadOnDemandEnabled = false;
        }

        private void OnItemPrepared(object sender, RadTreeViewItemPreparedEventArgs e)
        {
            var item = (DirectoryItem)e.PreparedItem.Item;
            e.PreparedItem.Focusable = false;

            if (item.Type == DirectoryItemType.Computer)
            {
                // Computers have no children, so they never trigger loading and appear as leaves.
                e.PreparedItem.IsLoadOnDemandEnabled = false;
            }
            else if (item.Type == DirectoryItemType.Root)
            {
                e.PreparedItem.IsExpanded = true;
            }
        }

        /// <summary>
        /// OnChecked and OnUnchecked both follow the node's current CheckState rather than which
        /// event fired. On runs CheckItemCommand, while Off and Indeterminate run
        /// UncheckItemCommand; for example, an event whose node now reads Indeterminate still runs
        /// UncheckItemCommand.
        /// </summary>
        private void OnChecked(object sender, RadRoutedEventArgs e)
        {
            var treeItem = (RadTreeViewItem) e.OriginalSource;

            if (treeItem.CheckState == ToggleState.On)
            {
                ViewModel.CheckItemCommand.Execute(treeItem.Item);
            }
            else
            {
                ViewModel.UncheckItemCommand.Execute(treeItem.Item);
            }
        }

        private void OnUnchecked(object sender, RadRoutedEventArgs e)
        {
            var treeItem = (RadTreeViewItem)e.OriginalSource;

            if (treeItem.CheckState == ToggleState.On)
            {
                ViewModel.CheckItemCommand.Execute(treeItem.Item);
            }
            else
            {
                ViewModel.UncheckItemCommand.Execute(treeItem.Item);
            }
        }
    }
}
