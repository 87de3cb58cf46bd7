/*
 * Lists fixed drives and subfolders off the UI thread and reports back through completion events.
 * Each request runs on a background task and catches any exception instead of throwing it. It then
 * raises its event synchronously on the application dispatcher, so handlers run on the UI thread.
 * The caller's userState passes through untouched so replies can be matched to requests.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using UFH.Application.Models;

namespace UFH.Application.Services
{
    /// <summary>
    /// Payload for both completion events. Parent is the folder that was listed, or null for the
    /// drive list, and Items is an empty array when Exception is set.
    /// </summary>
    public class GetFoldersEventArgs : DomainEventArgs
    {
        public FolderItem Parent { get; private set; }
        public FolderItem[] Items { get; private set; }
        public GetFoldersEventArgs(FolderItem parent, FolderItem[] items, object userState, Exception error = null)
        {
            Parent = parent;
            Items = items;
            UserState = userState;
            Exception = error;
        }
    }

    public class FileBrowserService : IFileBrowserService
    {
        public event EventHandler<GetFoldersEventArgs> GetAvailableDrivesCompleted;
        public event EventHandler<GetFoldersEventArgs> GetFoldersCompleted;

        public void GetAvailableDrives(object userState)
        {
            Task.Factory.StartNew(() =>
            {
                FolderItem[] drives = new FolderItem[] { };
                Exception error = null;
                try
                {
                    var availableDrivers = System.IO.DriveInfo.GetDrives();
                    // Only DriveType.Fixed drives are kept. Each is built from its root name with
                    // false as the second argument, while subfolders below get true.
                    drives = availableDrivers
                        .Where(d => d.DriveType == DriveType.Fixed)
                        .Select(d => new FolderItem(d.Name, false))
                        .ToArray();
                }
                catch (Exception e)
                {
                    error = e;
                }
                // Invoke blocks the task until the UI-thread handlers finish. With no subscriber,
                // nothing is raised.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    GetAvailableDrivesCompleted?.Invoke(this, new GetFoldersEventArgs(null, drives, userState, error));
                });
            });
        }

        public void GetFolders(FolderItem folderItem, object userState)
        {
            Task.Factory.StartNew(() =>
            {
                FolderItem[] folders = new FolderItem[] { };
                Exception error = null;
                try
                {
                    // Folders are listed by FullName and other items, such as the drive roots, by
                    // Name. GetDirectories returns full paths, and these become the new items.
                    var dirs = Directory.GetDirectories((folderItem.IsFolder) ? folderItem.FullName : folderItem.Name);
                    folders = dirs.Select(d => new FolderItem(d, true)).ToArray();
                }
                catch (Exception e)
                {
                    error = e;
                }
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    GetFoldersCompleted?.Invoke(this, new GetFoldersEventArgs(folderItem, folders, userState, error));
                });
            });
        }
    }
}
