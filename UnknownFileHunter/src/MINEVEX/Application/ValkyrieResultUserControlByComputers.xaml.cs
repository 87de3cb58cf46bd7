/*
 * Shows scan results by computer in a tree list and opens a modal ValkyrieDetailsWindow for a
 * chosen ValkyrieFileInfo, working against the MainViewModel held in DataContext. On first load it
 * attaches a context menu whose Details item carries SelectValkyrieCommand; right-click selection
 * and the item's Click handler then decide whether the window opens. A double-click opens the same
 * window for the item under the pointer. Sorting is refused while any scan runs.
 */
using MINEVEX.Application.Extensions;
using UFH.Application.Extensions;
using System.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using MINEVEX.Application.Models;
using System.Windows.Input;
using System.Windows.Controls;
using MINEVEX.Core.Valkyrie;
using UFH.Application.Models;

namespace MINEVEX.Application
{
    /// <summary>
    /// Interaction logic for ValkyrieResultUserControlByComputers.xaml
    /// </summary>
    public partial class ValkyrieResultUserControlByComputers : UserControl
    {
        public ValkyrieResultUserControlByComputers()
        {
            InitializeComponent();
            Loaded += (s, e) =>
             {
                 // Loaded can fire again when the control re-enters the visual tree, so an
                 // existing menu means setup already ran.
                 if (RadContextMenu.GetContextMenu(treeList) != null)
                     return;

                 RadContextMenu menu = new RadContextMenu();
                 // The menu has no icon column and holds only the text item.
                 menu.IconColumnWidth = 0;
                 menu.Width = 160;
                 menu.Opened += menu_Opened;
                 RadMenuItem detailsItem = new RadMenuItem();
                 detailsItem.CreateHeaderDataTemplate("Details");

                 // The command is taken once from the view model present at load; a later
                 // DataContext change does not rebind it.
                 detailsItem.Command = ViewModel.SelectValkyrieCommand;
                 detailsItem.Click += item_Click;
                 menu.Items.Add(detailsItem);
                 RadContextMenu.SetContextMenu(treeList, menu);
             };
        }


        /// <summary>
        /// A right-click selects the clicked cell so that the Details command acts on that row. A
        /// row that is not a ValkyrieFileInfo clears the selection.
        /// </summary>
        private void menu_Opened(object sender, RoutedEventArgs e)
        {
            RadContextMenu menu = (RadContextMenu)sender;
            GridViewCell cell = menu.GetClickedElement<GridViewCell>();
            if (cell != null)
            {
                cell.IsSelected = true;
                cell.IsCurrent = true;
                treeList.SelectedItem = cell.DataContext is ValkyrieFileInfo ? cell.DataContext : null;
            }
        }

        /// <summary>
        /// The window opens only when the grid selection is a ValkyrieFileInfo that the view model
        /// already holds as SelectedValkyrieItem. Otherwise the details would show some other item.
        /// </summary>
        private void item_Click(object sender, RoutedEventArgs e)
        {
            if (treeList.SelectedItem != null)
            {
                var selectedValkyrieItem = treeList.SelectedItem as ValkyrieFileInfo;
                if (selectedValkyrieItem != null && ViewModel.SelectedValkyrieItem == selectedValkyrieItem)
                {
                    ValkyrieDetailsWindow valkyrieDetailsWindow = new ValkyrieDetailsWindow();
                    // The window is owned by the main window, and ShowDialog blocks until the
                    // details window closes.
                    valkyrieDetailsWindow.Owner = System.Windows.Application.Current.MainWindow;
                    valkyrieDetailsWindow.ShowDialog();
                }
            }
        }

        public MainViewModel ViewModel
        {
            get { return DataContext as MainViewModel; }
        }
      
        private void OnTreeDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource != null)
            {
                FrameworkElement originalElement = e.OriginalSource as FrameworkElement;

                if (originalElement == null)
                {
                    return;
                }

                // The clicked element inherits the row's data, so any cell or text inside a file
                // row yields its ValkyrieFileInfo; headers and other rows give null and nothing
                // opens.
                var selectedValkyrieItem = originalElement.DataContext as ValkyrieFileInfo;
                if (selectedValkyrieItem != null && ViewModel.SelectedValkyrieItem == selectedValkyrieItem)
                {
                    // This assigns the value just compared equal, so the selection is unchanged.
                    ViewModel.SelectedValkyrieItem = selectedValkyrieItem;

                    ValkyrieDetailsWindow valkyrieDetailsWindow = new ValkyrieDetailsWindow();
                    valkyrieDetailsWindow.Owner = System.Windows.Application.Current.MainWindow;
                    valkyrieDetailsWindow.ShowDialog();

                }
            }
        }

        private void treeList_Sorting(object sender, Telerik.Windows.Controls.GridViewSortingEventArgs e)
        {
            if (ViewModel.IsAnyScanInProgress)
            {
                // Cancelling keeps the rows in place while a scan is running.
                e.Cancel = true;
            }            
        }
    }
}
