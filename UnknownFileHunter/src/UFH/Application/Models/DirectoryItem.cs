using System;
using System.Collections.ObjectModel;

using UFH.Application.Models.ModelBase;

namespace UFH.Application.Models
{
    /// <summary>
    /// Represents an implementation for the directory item.
    /// </summary>
    public class DirectoryItem : DeploymentItem, ISelectableTreeItem<DirectoryItem>
    {
        /// <summary>
        /// Null until Items is assigned. Consumers of Items must handle a missing collection.
        /// </summary>
        private ObservableCollection<DirectoryItem> _items;

        /// <summary>
        /// Gets or sets the LdapPath.
        /// </summary>
        /// <value>
        /// The LdapPath.
        /// </value>
        public string LdapPath { get; set; }
        /// <summary>
        /// Gets or sets the DnsName.
        /// </summary>
        /// <value>
        /// The DnsName.
        /// </value>
        public string DnsName { get; set; }
        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        public DirectoryItemType Type { get; set; }
        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        public ObservableCollection<DirectoryItem> Items
        {
            get
            {
                return _items;
            }
            set
            {
                // Replacing the collection raises the Items notification so a bound tree rebinds.
                // Adding to or removing from the existing collection notifies through
                // ObservableCollection itself.
                _items = value;
                RaisePropertyChanged("Items");
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is load on demand].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is load on demand]; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoadOnDemand { get; internal set; }


        /// <summary>
        /// Gets a value indicating whether this instance is workgroup.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is workgroup; otherwise, <c>false</c>.
        /// </value>
        public bool IsWorkgroup { get; internal set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool? IsSelected { get; set; }
        /// <summary>
        /// Gets the selection changed action.
        /// </summary>
        /// <value>
        /// The selection changed action.
        /// </value>
        public Action SelectionChangedAction { get; internal set; }
    }
}
