/*
 * Shows scan results grouped by computer in a Telerik tree list and mirrors the list's selection
 * into the shared MainViewModel. Clicking a row resets the selection to that one row.
 * Double-clicking a non-computer row, or using the context menu's details item, opens a modal
 * threat details window. The context menu closes itself when none of its commands can run. On each
 * load the control sends the tree list as the filter target, and it builds its context menu only
 * once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using UFH.Application.Extensions;
using UFH.Application.Messages;
using UFH.Application.Models;
using UFH.Application.Views;

namespace UFH.Application
{
    /// <summary>
    /// Interaction logic for ScanResultsWithComputers.xaml
    /// </summary>
    public partial class ScanResultsWithComputers : UserControl
    {
        public ScanResultsWithComputers()
        {
            InitializeComponent();

            // The control shares the main window's DataContext, so ViewModel below is the same
            // MainViewModel the rest of the window uses, or null if that context is of another
            // type.
            this.DataContext = System.Windows.Application.Current.MainWindow.DataContext;
        }

        private MainViewModel ViewModel
        {
            get { return this.DataContext as MainViewModel; }
        }

        private void treeList_SelectionChanged(object sender, Telerik.Windows.Controls.SelectionChangeEventArgs e)
        {
            // Keeps ViewModel.SelectedItems in step with the tree list by applying exactly the
            // rows the event added and removed.
            foreach (IThreatInfoItem item in e.AddedItems)
            {
                ViewModel.SelectedItems.Add(item);
            }

            foreach (IThreatInfoItem item in e.RemovedItems)
            {
                ViewModel.SelectedItems.Remove(item);
            }

            // Assigning the collection to its own property runs the setter again after each batch
            // of changes, while keeping the same collection instance.
            ViewModel.SelectedItems = ViewModel.SelectedItems;
        }

        private void treeList_MouseDown(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;
            var item = element?.DataContext as IThreatInfoItem;

            // Clicks on empty space or on elements not bound to a threat item leave the selection
            // unchanged.
            if (item == null)
            {
                return;
            }

            // Clearing the selection first raises a removal for any selected rows, and Clear
            // empties whatever is left. Setting the clicked item then adds it back, so a click on
            // an already selected row still leaves exactly that one row selected.
            this.treeList.SelectedItem = null;
            ViewModel.SelectedItems.Clear();
            this.treeList.SelectedItem = item;
        }

        private void menu_Opened(object sender, RoutedEventArgs e)
        {
            var menu = sender as RadContextMenu;

            // The menu stays open if any item's command can execute with a null parameter;
            // otherwise it is closed again as soon as it opens.
            if (menu.Items.OfType<RadMenuItem>().Any(x => x.Command.CanExecute(null)))
            {
                return;
            }

            menu.IsOpen = false;
        }

        private void treeList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var element = e.OriginalSource as FrameworkElement;
            var checkBox = element?.GetVisualParent<CheckBox>();
            var item = element?.DataContext as IThreatInfoItem;

            // Details open only for non-computer rows, and only when GetVisualParent found no
            // CheckBox around the clicked element, so double-clicking a checkbox just toggles it.
            if (item != null && item.IsComputer == false && checkBox == null)
                item_Click(sender, e);
        }

        private void item_Click(object sender, RoutedEventArgs e)
        {
            // The window is shown modally and owned by the main window, so this call blocks until
            // it is closed.
            ThreatDetailsWindow window = new ThreatDetailsWindow();
            window.Owner = System.Windows.Application.Current.MainWindow;
            window.ShowDialog();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded fires again each time the list is shown: the search box beside it filters it,
            // and the guard stops a second menu from being built.
            AppMessages.FilterMessages.Send(a => a.Target = treeList);
            if (RadContextMenu.GetContextMenu(this.treeList) != null)
                return;

            var menu = new RadContextMenu();
            // The details item runs SelectCommand and also opens the details window through its
            // Click handler. Its CanExecute also lets menu_Opened decide whether the menu may stay
            // open.
            menu.IconColumnWidth = 0;
            menu.Width = 250;
            menu.Opened += menu_Opened;
            System.Windows.Automation.AutomationProperties.SetAutomationId(menu, "ScanResultsByComputersContextMenu");

            var detailsItem = new RadMenuItem();
            detailsItem.CreateDetailsHeader();
            detailsItem.Command = this.ViewModel.SelectCommand;
            detailsItem.Click += item_Click;
            System.Windows.Automation.AutomationProperties.SetAutomationId(detailsItem, "DetailsContextMenuItem");
            detailsItem.SetVisibilityBinding();

            menu.Items.Add(detailsItem);
            RadContextMenu.SetContextMenu(this.treeList, menu);
        }

        

        private void treeList_DistinctValuesLoading(object sender, Telerik.Windows.Controls.GridView.GridViewDistinctValuesLoadingEventArgs e)
        {
            // The status filter is given all five ScanStatus values, so its choices do not depend
            // on which statuses happen to occur in the loaded rows.
            e.ItemsSource = new[]
            {
                    new ScanStatus(ScanStatusEnum.InProgress),
                    new ScanStatus(ScanStatusEnum.Canceled),
                    new ScanStatus(ScanStatusEnum.Completed),
                    new ScanStatus(ScanStatusEnum.Failed),
                    new ScanStatus(ScanStatusEnum.Offline)
                };
        }

        private void treeList_RowIsExpandedChanged(object sender, RowEventArgs e)
        {
            var row = e.Row;

            // Scrolls to the row whose expanded state changed, so the row stays in view when its
            // children appear or disappear.
            this.treeList.ScrollIntoView(row.DataContext);
        }
    }
}
