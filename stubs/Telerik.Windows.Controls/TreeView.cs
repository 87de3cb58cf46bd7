// Stand-in: a tree whose items load their children on demand and carry a check state; the tree
// raises LoadOnDemand, Checked and Unchecked for its items, and ItemPrepared for each new item.
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using Telerik.Windows;

namespace Telerik.Windows.Controls
{
    public class RadTreeViewItemPreparedEventArgs : EventArgs
    {
        public RadTreeViewItemPreparedEventArgs(RadTreeViewItem preparedItem)
        {
            PreparedItem = preparedItem;
        }

        public RadTreeViewItem PreparedItem { get; }
    }

    public class RadTreeViewCheckEventArgs : RadRoutedEventArgs
    {
        public RadTreeViewCheckEventArgs(RoutedEvent routedEvent, object source, bool isUserInitiated) : base(routedEvent, source)
        {
            IsUserInitiated = isUserInitiated;
        }

        public bool IsUserInitiated { get; }
    }

    public class RadTreeView : TreeView
    {
        public static readonly RoutedEvent LoadOnDemandEvent = EventManager.RegisterRoutedEvent(nameof(LoadOnDemand), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));
        public static readonly RoutedEvent CheckedEvent = EventManager.RegisterRoutedEvent(nameof(Checked), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));
        public static readonly RoutedEvent UncheckedEvent = EventManager.RegisterRoutedEvent(nameof(Unchecked), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadTreeView));
        public static readonly RoutedEvent PreviewCheckedEvent = EventManager.RegisterRoutedEvent(nameof(PreviewChecked), RoutingStrategy.Tunnel, typeof(RadRoutedEventHandler), typeof(RadTreeView));

        public event RadRoutedEventHandler LoadOnDemand { add => AddHandler(LoadOnDemandEvent, value); remove => RemoveHandler(LoadOnDemandEvent, value); }
        public event RadRoutedEventHandler Checked { add => AddHandler(CheckedEvent, value); remove => RemoveHandler(CheckedEvent, value); }
        public event RadRoutedEventHandler Unchecked { add => AddHandler(UncheckedEvent, value); remove => RemoveHandler(UncheckedEvent, value); }
        public event RadRoutedEventHandler PreviewChecked { add => AddHandler(PreviewCheckedEvent, value); remove => RemoveHandler(PreviewCheckedEvent, value); }

        public event EventHandler<RadTreeViewItemPreparedEventArgs> ItemPrepared;

        public bool IsLoadOnDemandEnabled { get; set; }

        public bool IsOptionElementsEnabled { get; set; }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem(this);

        internal void OnItemPrepared(RadTreeViewItem item) => ItemPrepared?.Invoke(this, new RadTreeViewItemPreparedEventArgs(item));

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((RadTreeViewItem)element).Prepare(item);
        }
    }

    /// <summary>
    /// Its header is a check box over the item; expanding an item whose children load on demand
    /// asks the tree for them.
    /// </summary>
    public class RadTreeViewItem : TreeViewItem
    {
        public static readonly DependencyProperty CheckStateProperty = DependencyProperty.Register(nameof(CheckState), typeof(ToggleState), typeof(RadTreeViewItem),
            new PropertyMetadata(ToggleState.Off, (d, e) => ((RadTreeViewItem)d).OnCheckStateChanged((ToggleState)e.NewValue)));

        private readonly RadTreeView _tree;
        private bool _userChange;

        internal RadTreeViewItem(RadTreeView tree)
        {
            _tree = tree;
            IsLoadOnDemandEnabled = tree.IsLoadOnDemandEnabled;
        }

        public object Item { get; private set; }

        public bool IsLoadOnDemandEnabled { get; set; }

        public int Level { get; private set; }

        public RadTreeViewItem ParentItem => ItemsControlFromItemContainer(this) as RadTreeViewItem;

        public ToggleState CheckState
        {
            get => (ToggleState)GetValue(CheckStateProperty);
            set => SetValue(CheckStateProperty, value);
        }

        internal void Prepare(object item)
        {
            Item = item;
            Level = Parent is RadTreeViewItem parent ? parent.Level + 1 : ItemsControlFromItemContainer(this) is RadTreeViewItem owner ? owner.Level + 1 : 0;
            var box = new CheckBox { Content = item, IsThreeState = false };
            box.Click += (s, e) =>
            {
                _userChange = true;
                CheckState = box.IsChecked == true ? ToggleState.On : ToggleState.Off;
                _userChange = false;
            };
            Header = box;
            _tree.OnItemPrepared(this);
            if (IsLoadOnDemandEnabled && !HasItems)
            {
                Items.Add(string.Empty);
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new RadTreeViewItem(_tree);

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((RadTreeViewItem)element).Prepare(item);
        }

        protected override void OnExpanded(RoutedEventArgs e)
        {
            base.OnExpanded(e);
            if (IsLoadOnDemandEnabled)
            {
                if (ItemsSource == null)
                {
                    Items.Clear();
                }
                RaiseEvent(new RadRoutedEventArgs(RadTreeView.LoadOnDemandEvent, this));
            }
        }

        private void OnCheckStateChanged(ToggleState state)
        {
            if (Header is CheckBox box)
            {
                box.IsChecked = state == ToggleState.On ? true : state == ToggleState.Off ? false : (bool?)null;
            }
            RaiseEvent(new RadTreeViewCheckEventArgs(RadTreeView.PreviewCheckedEvent, this, _userChange));
            RaiseEvent(new RadTreeViewCheckEventArgs(state == ToggleState.On ? RadTreeView.CheckedEvent : RadTreeView.UncheckedEvent, this, _userChange));
        }
    }
}
