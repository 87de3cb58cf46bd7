/*
 * Lists previous scan operations in a tree list and opens the details of one through the view
 * model's OpenPreviousScanDetailsCommand, reached by double-click or by a context menu. A mouse
 * press selects the scan under the pointer, and the context menu's Details entry later reads that
 * item back from SelectedItem. The context menu is built in code on the first Loaded event only.
 * Hyperlinks in the list open through the shell.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using Telerik.Windows;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;
using UFH.Application.Extensions;
using UFH.Application.Models;

namespace UFH.Application
{
	/// <summary>
	/// Interaction logic for PreviousScanResults.xaml
	/// </summary>
	public partial class PreviousScanResults : UserControl
	{

		public PreviousScanResults()
		{
			InitializeComponent();
			DataContext = System.Windows.Application.Current.MainWindow.DataContext;
		}

		private MainViewModel ViewModel { get { return DataContext as MainViewModel; } }

		private void treeList_MouseDown(object sender, MouseButtonEventArgs e)
		{
			var clickedItem = e.OriginalSource as FrameworkElement;
			var clickedItemParent = e.OriginalSource as FrameworkContentElement;
			// A click can land on text content elements, which are FrameworkContentElement rather
			// than FrameworkElement, so both kinds are checked for an IScanOperation data context.
			IScanOperation result = (clickedItem?.DataContext as IScanOperation) ?? (clickedItemParent?.DataContext as IScanOperation);
			if (result != null) treeList.SelectedItem = result;
		}

		private void treeList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			var clickedItem = e.OriginalSource as FrameworkElement;
			var clickedItemParent = e.OriginalSource as FrameworkContentElement;
			IScanOperation result = (clickedItem?.DataContext as IScanOperation) ?? (clickedItemParent?.DataContext as IScanOperation);
			if (result != null)
				ViewModel.OpenPreviousScanDetailsCommand.Execute(result);
		}

		private void item_Click(object sender, RoutedEventArgs e)
		{
			// The command runs with whatever the list has selected at that moment, which is null
			// if nothing is selected.
			var item = treeList.SelectedItem as IScanOperation;
			ViewModel.OpenPreviousScanDetailsCommand.Execute(item);
		}
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Loaded can fire each time the control is shown again, so the menu is created only
			// once.
			if (RadContextMenu.GetContextMenu(treeList) != null) return;
			var menu = new RadContextMenu { IconColumnWidth = 0, Width = 250 };
			AutomationProperties.SetAutomationId(menu, "ScanResultsByComputersContextMenu");
			var item = new RadMenuItem();
			item.CreateDetailsHeader();
			item.Command = ViewModel.OpenPreviousScanDetailsCommand;
			item.Click += new RadRoutedEventHandler(this.item_Click);
			AutomationProperties.SetAutomationId(item, "DetailsContextMenuItem");
			item.SetVisibilityBinding();
			menu.Items.Add(item);
			RadContextMenu.SetContextMenu(treeList, menu);
		}

		private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
		{
			// UseShellExecute opens the URI in the default handler for its scheme, and marking the
			// event handled stops any further routing.
			Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
			e.Handled = true;

		}
	}
}
