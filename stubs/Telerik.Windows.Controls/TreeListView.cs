// Stand-in: a grid of rows (a WPF DataGrid) with the selection, row and filter events the
// program's result lists use.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows.Controls
{
    public class SelectionChangeEventArgs : EventArgs
    {
        public SelectionChangeEventArgs(IList addedItems, IList removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList AddedItems { get; }
        public IList RemovedItems { get; }
    }

    public class GridViewSortingEventArgs : EventArgs
    {
        public DataGridColumn Column { get; set; }
        public bool Cancel { get; set; }
    }

    public class GridViewDataColumn : DataGridTemplateColumn
    {
    }

    public class RadTreeListView : DataGrid
    {
        public RadTreeListView()
        {
            IsReadOnly = true;
        }

        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;
        public event EventHandler<RowEventArgs> RowIsExpandedChanged;
        public event EventHandler<GridViewDistinctValuesLoadingEventArgs> DistinctValuesLoading;
        public event EventHandler<GridViewSortingEventArgs> Sorting;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs(e.AddedItems, e.RemovedItems));
        }

        protected override void OnLoadingRowDetails(DataGridRowDetailsEventArgs e)
        {
            base.OnLoadingRowDetails(e);
            RowIsExpandedChanged?.Invoke(this, new RowEventArgs(new GridViewRow { DataContext = e.Row.DataContext, IsSelected = e.Row.IsSelected }));
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            var args = new GridViewSortingEventArgs { Column = eventArgs.Column };
            Sorting?.Invoke(this, args);
            eventArgs.Handled = args.Cancel;
            base.OnSorting(eventArgs);
        }
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow : FrameworkElement
    {
        public bool IsSelected { get; set; }
    }

    /// <summary>
    /// A cell of a row: a DataGridCell that knows its row.
    /// </summary>
    public class GridViewCell : DataGridCell
    {
        public GridViewRow ParentRow => new GridViewRow { DataContext = DataContext, IsSelected = IsSelected };

        public bool IsCurrent { get; set; }
    }

    public class RowEventArgs : EventArgs
    {
        public RowEventArgs(GridViewRow row)
        {
            Row = row;
        }

        public GridViewRow Row { get; }
    }

    public class GridViewDistinctValuesLoadingEventArgs : EventArgs
    {
        public GridViewDistinctValuesLoadingEventArgs(DataGridColumn column, IEnumerable itemsSource)
        {
            Column = column;
            ItemsSource = itemsSource;
        }

        public DataGridColumn Column { get; }
        public IEnumerable ItemsSource { get; set; }
    }
}

namespace Telerik.Windows.Controls.TreeListView
{
    using Telerik.Windows.Controls.GridView;

    /// <summary>
    /// A row of a tree list.
    /// </summary>
    public class TreeListViewRow : GridViewRow
    {
        public bool IsExpanded { get; set; }
    }
}
