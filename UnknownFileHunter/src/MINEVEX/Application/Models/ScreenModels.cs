using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Telerik.Windows.Controls;
using UFH.Application.Models;
using UFH.Application.Services;
using ViewModel = UFH.Application.Models.ViewModel;

namespace MINEVEX.Application.Models
{
    /// <summary>
    /// The folders of this computer to choose for a custom scan: the fixed drives, and the
    /// folders of one when it is expanded.
    /// </summary>
    public class StartScanLocalViewModel : ViewModel
    {
        private readonly IFileBrowserService _fileBrowserService;

        public StartScanLocalViewModel(IFileBrowserService fileBrowserService)
        {
            _fileBrowserService = fileBrowserService;
            _fileBrowserService.GetAvailableDrivesCompleted += OnDrivesCompleted;
            _fileBrowserService.GetFoldersCompleted += OnFoldersCompleted;
            ExpandCommand = new DelegateCommand(context => _fileBrowserService.GetFolders((FolderItem)((ExpandCommandContext)context).DirectoryItem, context));
            CheckItemCommand = new DelegateCommand(item => ((FolderItem)item).IsSelected = true);
            UncheckItemCommand = new DelegateCommand(item => ((FolderItem)item).IsSelected = false);
            _fileBrowserService.GetAvailableDrives(this);
        }

        public ObservableCollection<FolderItem> Items { get; } = new ObservableCollection<FolderItem>();

        public ICommand ExpandCommand { get; }

        public ICommand CheckItemCommand { get; }

        public ICommand UncheckItemCommand { get; }

        private void OnDrivesCompleted(object sender, GetFoldersEventArgs e)
        {
            if (e.UserState != this)
                return;
            foreach (var drive in e.Items)
                Items.Add(drive);
        }

        private void OnFoldersCompleted(object sender, GetFoldersEventArgs e)
        {
            if (!(e.UserState is ExpandCommandContext context) || context.DirectoryItem != e.Parent)
                return;
            e.Parent.Items = new ObservableCollection<FolderItem>(e.Items);
            if (e.Exception != null)
                Error = e.Exception.Message;
            context.RaiseCompleted();
        }
    }

    /// <summary>
    /// The details of the files selected in the main window's results.
    /// </summary>
    public class ThreatDetailsViewModel : ViewModel
    {
        public ObservableCollection<IThreatInfoItem> SelectedItems => (System.Windows.Application.Current.MainWindow.DataContext as MainViewModel)?.SelectedItems;
    }
}

namespace MINEVEX.Application
{
    public static class StartScanView
    {
        /// <summary>
        /// Gives a control the tooltip set on it; a null value takes it away.
        /// </summary>
        public static class ToolTipHelper
        {
            public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(ToolTip), typeof(ToolTipHelper), new PropertyMetadata(null, (element, e) => ((FrameworkElement)element).ToolTip = e.NewValue));
        }
    }
}
