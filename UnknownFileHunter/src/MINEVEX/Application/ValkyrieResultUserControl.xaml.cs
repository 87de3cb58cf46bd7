/*
 * Code-behind for a grid of file results whose DataContext is expected to be a MainViewModel. When
 * the control loads, it attaches a context menu with a single Details item bound to the view
 * model's select command. Opening that menu moves the grid selection to the right-clicked row.
 * Clicking the item, or double-clicking a row, opens a modal details window, but only when that
 * row is the same object as the view model's SelectedValkyrieItem. Sorting is refused while a scan
 * is running.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using MINEVEX.Application.Extensions;
using UFH.Application.Extensions;
using MINEVEX.Application.Models;
using MINEVEX.Core.Valkyrie;
using UFH.Application.Models;

namespace MINEVEX.Application
{
    /// <summary>
    /// Interaction logic for ValkyrieResultUserControl.xaml
    /// </summary>
    public partial class ValkyrieResultUserControl : UserControl
    {
        public ValkyrieResultUserControl()
        {
            InitializeComponent();

            Loaded += (s, e) =>
            {
                // Loaded can fire again when the control is re-added to the visual tree; this
                // check keeps the grid at one menu.
                if (RadContextMenu.GetContextMenu(treeList) != null)
                    return;

                RadContextMenu contextMenu = new RadContextMenu();
                // A zero icon column width removes the empty icon gutter, since the item has no
                // icon.
                contextMenu.IconColumnWidth = 0;
                contextMenu.Width = 160;
                contextMenu.Opened += menu_Opened;

                RadMenuItem item = new RadMenuItem();
                item.CreateHeaderDataTemplate("Details");
                // ViewModel is read when Loaded fires, so DataContext must already be a
                // MainViewModel by then.
                item.Command = ViewModel.SelectValkyrieCommand;
                item.Click += item_Click;

                contextMenu.Items.Add(item);

                RadContextMenu.SetContextMenu(treeList, contextMenu);
            };
        }

        private void menu_Opened(object sender, RoutedEventArgs e)
        {
            RadContextMenu contextMenu = (sender as RadContextMenu);

            // This is the grid cell the menu was opened on, or null when the menu opened outside a
            // cell.
            var item = contextMenu.GetClickedElement<GridViewCell>();
            if (item!= null)
            {
                item.IsSelected = true;
                item.IsCurrent = true;
                // Only a ValkyrieFileInfo row can become the selection; any other cell clears it.
                treeList.SelectedItem = ((item.DataContext as ValkyrieFileInfo) != null) ? item.DataContext : null;
            }
        }

        private void item_Click(object sender, RoutedEventArgs e)
        {
            if (treeList.SelectedItem != null)
            {
                var file = treeList.SelectedItem as ValkyrieFileInfo;
                // The window opens only when the grid selection matches the view model's selected
                // item; otherwise the click has no effect beyond the item's command.
                if (file != null && ViewModel.SelectedValkyrieItem == file)
                {
                    ValkyrieDetailsWindow valkyrieDetailsWindow = new ValkyrieDetailsWindow();
                    // Setting the owner keeps the dialog above the main window, and ShowDialog
                    // blocks until the dialog is closed.
                    valkyrieDetailsWindow.Owner = global::System.Windows.Application.Current.MainWindow;
                    valkyrieDetailsWindow.ShowDialog();
                }
            }
        }

        public MainViewModel ViewModel
        {
            // Returns null when DataContext is not a MainViewModel, and the handlers here use it
            // without a null check.
            get { return DataContext as MainViewModel; }
        }

        private void OnTreeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource != null)
            {
                // OriginalSource may be a content element that is not a FrameworkElement; the
                // double-click is ignored then.
                FrameworkElement tempElement = e.OriginalSource as FrameworkElement;
                if (tempElement == null)
                {
                    return;
                }
                // When the click lands inside a row, the clicked element inherits that row's item
                // as its DataContext.
                ValkyrieFileInfo valkyrieFile = tempElement.DataContext as ValkyrieFileInfo;
                if (valkyrieFile != null && ViewModel.SelectedValkyrieItem == valkyrieFile)
                {
                    ViewModel.SelectedValkyrieItem = valkyrieFile;
                    ValkyrieDetailsWindow valkyrieDetailsWindow = new ValkyrieDetailsWindow();
                    valkyrieDetailsWindow.Owner = global::System.Windows.Application.Current.MainWindow;
                    valkyrieDetailsWindow.ShowDialog();
                }
            }
        }

        private void treeList_Sorting(object sender, GridViewSortingEventArgs e)
        {
            // While IsAnyScanInProgress is true, sort requests are cancelled and the grid keeps
            // its current order.
            if (ViewModel.IsAnyScanInProgress)
            {
                e.Cancel = true;
            }
        }
    }
}
