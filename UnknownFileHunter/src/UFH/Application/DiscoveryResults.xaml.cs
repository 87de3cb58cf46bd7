/*
 * Shows discovery targets in a tree list and keeps three things in step: each target's IsSelected
 * flag, the list's own selection, and a tri-state select-all value. SelectAll is bound two-way to
 * the view model's SelectDiscoveryResults. Setting it to true or false rewrites every target and
 * the list selection. Selection changes made by the user flow the other way and recompute
 * SelectAll. The _lockSelections flag stops the list's SelectionChanged handler from reacting
 * while SelectAll itself repopulates the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MINEVEX.DeploymentCore.Facade.Descent.DataContracts.DeploymentTargets;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.TreeListView;
using UFH.Application.Extensions;
using UFH.Application.Messages;
using UFH.Application.Models;

namespace UFH.Application
{
	/// <summary>
	/// Interaction logic for DiscoveryResults.xaml
	/// </summary>
	public partial class DiscoveryResults : UserControl
	{
		public static readonly DependencyProperty SelectAllProperty = DependencyProperty.Register(nameof(SelectAll), typeof(bool?), typeof(DiscoveryResults), new PropertyMetadata(false, OnSelectAllChanged));
		/// <summary>
		/// Set only while OnSelectAllChanged rewrites the list selection, so the SelectionChanged
		/// events that this causes are ignored.
		/// </summary>
		private bool _lockSelections;

		public DiscoveryResults()
		{
			InitializeComponent();
			DataContext = System.Windows.Application.Current.MainWindow.DataContext;
			if (!DesignerProperties.GetIsInDesignMode(this))
				SetBinding(SelectAllProperty, new Binding(nameof(MainViewModel.SelectDiscoveryResults)) {
				                                                                                      	Mode = BindingMode.TwoWay
				                                                                                      });
		}

		private MainViewModel ViewModel { get { return DataContext as MainViewModel; } }

		public bool? SelectAll
		{
			get { return (bool?)GetValue(SelectAllProperty); }
			set { SetValue(SelectAllProperty, value); }
		}

		private static void OnSelectAllChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			var ucView = obj as DiscoveryResults;
			var value = e.NewValue as bool?;
			// A null value, meaning some but not all targets are selected, changes nothing, so the
			// partial selection the user made stays as it is.
			if(value.HasValue)
			{
				ucView._lockSelections = true;
				ucView.treeList.SelectedItems.Clear();
				if (value.Value)
				{
					foreach (DeploymentTarget target in ucView.ViewModel.DiscoveryResults)
					{
						target.IsSelected = true;
						ucView.treeList.SelectedItems.Add(target);
					}
				}
				else
				{
					foreach (DeploymentTarget target in ucView.ViewModel.DiscoveryResults) target.IsSelected = false;
				}
				ucView._lockSelections = false;
			}
		}

		private void treeList_SelectionChanged(object sender, SelectionChangeEventArgs e)
		{
			if (_lockSelections) return;
			foreach (DeploymentTarget target in e.AddedItems) target.IsSelected = true;
			foreach (DeploymentTarget target in e.RemovedItems) target.IsSelected = false;
			var count = ViewModel.DiscoveryResults.Count(a => a.IsSelected);
			// Tri-state result: with 5 targets, 0 selected gives false, 5 gives true and 2 gives
			// null. An empty list gives false because the zero test comes first.
			SelectAll = count == 0 ? false : count == ViewModel.DiscoveryResults.Count ? true : default(bool?);
			// Pushes the computed value to SelectDiscoveryResults on the view model straight away.
			BindingOperations.GetBindingExpression(this, SelectAllProperty).UpdateSource();
		}
		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Hands this tree list over as the target of filter messages when the control loads.
			AppMessages.FilterMessages.Send(a => a.Target = treeList);
		}

		private void CheckBox_Checked(object sender, RoutedEventArgs e)
		{
			var checkBox = e.OriginalSource as CheckBox;
			var cell = checkBox.GetVisualParent<GridViewCell>();
			// Only a checkbox change made while the mouse is over its cell drives the row
			// selection, so checkboxes changed by code do not feed back into the list.
			if ((cell != null) && cell.IsMouseOver) cell.ParentRow.IsSelected = checkBox.IsChecked.GetValueOrDefault();
		}
	}
}
