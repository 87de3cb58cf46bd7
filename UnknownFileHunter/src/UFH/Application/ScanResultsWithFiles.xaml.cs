/*
 * Shows scan findings in a tree list as IThreatInfoItem rows, some of which are computers, and
 * mirrors the list's selection into the view model's SelectedItems collection. A plain mouse press
 * narrows the selection to the clicked row. Double-clicking a row that is not a computer, or
 * choosing Details in the context menu, opens a modal ThreatDetailsWindow. The context menu is
 * built on the first load only, and it closes itself on opening when none of its commands can
 * execute.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using UFH.Application.Extensions;
using UFH.Application.Messages;
using UFH.Application.Models;

namespace UFH.Application
{
	/// <summary>
	/// Interaction logic for ScanResultsWithFiles.xaml
	/// </summary>
	public partial class ScanResultsWithFiles : UserControl
	{
		public ScanResultsWithFiles()
		{
			InitializeComponent();
			DataContext = System.Windows.Application.Current.MainWindow.DataContext;
		}

		private MainViewModel ViewModel { get { return DataContext as MainViewModel; } }

		private void treeList_SelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			foreach (IThreatInfoItem item in e.AddedItems) ViewModel.SelectedItems.Add(item);
			foreach (IThreatInfoItem item in e.RemovedItems) ViewModel.SelectedItems.Remove(item);
			// Assigns the edited collection back to its own property, so the setter runs once
			// after each selection change.
			ViewModel.SelectedItems = ViewModel.SelectedItems;
		}

		private void treeList_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var clickedItem = e.OriginalSource as FrameworkElement;
			IThreatInfoItem result = (clickedItem?.DataContext as IThreatInfoItem);
			if (result != null)
			{
				// Clearing both the list selection and SelectedItems before selecting means the
				// press leaves only the clicked row selected.
				treeList.SelectedItem = null;
				ViewModel.SelectedItems.Clear();
				treeList.SelectedItem =result;
			}	
		}
		private void menu_Opened(object sender, RoutedEventArgs e)
		{
			var menu = sender as RadContextMenu;
			// CanExecute is asked with a null parameter; if no item's command can run, the menu
			// shuts as soon as it opens.
			if (!menu.Items.OfType<RadMenuItem>().Any(a => a.Command.CanExecute(null))) menu.IsOpen = false;
		}

		private void treeList_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var clickedItem = e.OriginalSource as FrameworkElement;
			var checkbox = clickedItem?.GetVisualParent<CheckBox>(); 
			IThreatInfoItem result = (clickedItem?.DataContext as IThreatInfoItem);
			// A double-click inside a checkbox or on a computer row does not open details.
			if (result != null && !result.IsComputer && checkbox==null) item_Click(sender, e);
		}

		private void item_Click(object sender, RoutedEventArgs e)
		{
			var window = new ThreatDetailsWindow();
			window.Owner = System.Windows.Application.Current.MainWindow;
			// ShowDialog blocks until the details window closes, and making the main window its
			// owner keeps it above that window.
			window.ShowDialog();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The list is shown again (its tab chosen): the search box beside it filters it.
			AppMessages.FilterMessages.Send(a => a.Target = treeList);
			// The filter target is sent again on every load, but the menu is built only on the
			// first.
			if (RadContextMenu.GetContextMenu(treeList) != null) return;
			var menu = new RadContextMenu { IconColumnWidth = 0, Width = 160 };
			menu.Opened += new RoutedEventHandler(this.menu_Opened);
			AutomationProperties.SetAutomationId(menu, "ScanResultsContextMenu");
			var item = new RadMenuItem();
			item.CreateDetailsHeader();
			item.Command = ViewModel.SelectCommand;
			item.Click += new RadRoutedEventHandler(this.item_Click);
			AutomationProperties.SetAutomationId(item, "DetailsContextMenuItem");
			item.SetVisibilityBinding();
			menu.Items.Add(item);
			RadContextMenu.SetContextMenu(treeList, menu);
		}

		private void treeList_RowIsExpandedChanged(object sender, Telerik.Windows.Controls.GridView.RowEventArgs e)
		{
			// Keeps the row whose expansion changed in view after its children appear or
			// disappear.
			treeList.ScrollIntoView(e.Row.DataContext);
		}
	}
}
