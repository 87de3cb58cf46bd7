using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Controls;
using UFH.Application.Services;

namespace UFH.Application.Models
{
    /// <summary>
    /// The domain tree to choose computers from. Its entries are loaded when they are expanded;
    /// the checked ones are kept in the storage service under "CheckedDirectoryItems".
    /// </summary>
    public class StartScanDomainViewModel : ViewModel
    {
        public const string CheckedDirectoryItemsKey = "CheckedDirectoryItems";

        private readonly ITargetsDiscoveryService _discoveryService;
        private readonly IStorageService _storageService;
        private readonly HashSet<DirectoryItem> _checked = new HashSet<DirectoryItem>();

        public StartScanDomainViewModel(ITargetsDiscoveryService discoveryService, IStorageService storageService)
        {
            _discoveryService = discoveryService;
            _storageService = storageService;
            Items = new ObservableCollection<DirectoryItem>
            {
                new DirectoryItem { Name = Environment.UserDomainName, Type = DirectoryItemType.Root, IsSelected = false }
            };
            ExpandCommand = new DelegateCommand(Expand);
            CheckItemCommand = new DelegateCommand(item => SetChecked((DirectoryItem)item, true));
            UncheckItemCommand = new DelegateCommand(item => SetChecked((DirectoryItem)item, false));
        }

        public ObservableCollection<DirectoryItem> Items { get; }

        public ICommand ExpandCommand { get; }

        public ICommand CheckItemCommand { get; }

        public ICommand UncheckItemCommand { get; }

        private async void Expand(object parameter)
        {
            var context = (ExpandCommandContext)parameter;
            var item = (DirectoryItem)context.DirectoryItem;
            IsBusy = true;
            try
            {
                item.Items = new ObservableCollection<DirectoryItem>(await _discoveryService.GetDirectoryItemsAsync(item));
                if (item.IsSelected == true)
                {
                    foreach (var child in item.Items)
                        SetChecked(child, true);
                }
            }
            catch (Exception e)
            {
                item.Items = new ObservableCollection<DirectoryItem>();
                Error = e.Message;
            }
            finally
            {
                IsBusy = false;
            }
            context.RaiseCompleted();
        }

        /// <summary>
        /// A checked entry checks the loaded entries under it; the checked computers, and the checked
        /// units whose entries were never loaded (their whole subtree), are the targets.
        /// </summary>
        private void SetChecked(DirectoryItem item, bool isChecked)
        {
            item.IsSelected = isChecked;
            if (isChecked)
                _checked.Add(item);
            else
                _checked.Remove(item);
            foreach (var child in item.Items ?? Enumerable.Empty<DirectoryItem>())
                SetChecked(child, isChecked);
            _storageService.SetValue(CheckedDirectoryItemsKey, _checked.Where(i => i.Type == DirectoryItemType.Computer || i.Items == null).ToArray());
        }
    }
}
