using System;
using System.Collections.ObjectModel;
using System.IO;
using UFH.Application.Models;
using UFH.Application.Models.ModelBase;

namespace UFH.Application.Services
{
    /// <summary>
    /// Lists this computer's drives and the folders in a folder, as GetFoldersEventArgs.
    /// </summary>
    public interface IFileBrowserService
    {
        event EventHandler<GetFoldersEventArgs> GetAvailableDrivesCompleted;
        event EventHandler<GetFoldersEventArgs> GetFoldersCompleted;
        void GetAvailableDrives(object userState);
        void GetFolders(FolderItem folderItem, object userState);
    }
}

namespace UFH.Application.Models
{
    /// <summary>
    /// A drive (by its name) or a folder (by its full path) in the folder tree.
    /// </summary>
    public class FolderItem : DomainObject, ISelectableTreeItem<FolderItem>
    {
        private bool? _isSelected = false;
        private ObservableCollection<FolderItem> _items;

        public FolderItem(string path, bool isFolder)
        {
            IsFolder = isFolder;
            FullName = path;
            Name = isFolder ? Path.GetFileName(path) : path;
        }

        public string Name { get; }
        public string FullName { get; }
        public bool IsFolder { get; }

        public bool? IsSelected
        {
            get => _isSelected;
            set
            {
                _isSelected = value;
                RaisePropertyChanged(nameof(IsSelected));
            }
        }

        public ObservableCollection<FolderItem> Items
        {
            get => _items;
            set
            {
                _items = value;
                RaisePropertyChanged(nameof(Items));
            }
        }

        public override string ToString() => Name;
    }
}
