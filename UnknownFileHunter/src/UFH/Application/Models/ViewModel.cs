using System.ComponentModel;
using System.Windows.Input;
using Telerik.Windows.Controls;

namespace UFH.Application.Models
{
    /// <summary>
    /// A model that views bind to: it tells of its changes, has an error and a busy state, and
    /// hears when its view is loaded and unloaded.
    /// </summary>
    public abstract class ViewModel : INotifyPropertyChanged
    {
        private string _error;
        private bool _isBusy;

        protected ViewModel()
        {
            ViewLoadedCommand = new DelegateCommand(InvokeViewLoaded);
            ViewUnloadedCommand = new DelegateCommand(InvokeViewUnloaded);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ICommand ViewLoadedCommand { get; }

        public ICommand ViewUnloadedCommand { get; }

        public string Error
        {
            get => _error;
            set
            {
                _error = value;
                RaisePropertyChanged(nameof(Error));
                RaisePropertyChanged(nameof(HasErrors));
            }
        }

        public bool HasErrors => !string.IsNullOrEmpty(Error);

        public bool IsBusy
        {
            get => _isBusy;
            set => Set(ref _isBusy, value, nameof(IsBusy));
        }

        protected void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            RaisePropertyChanged(propertyName);
        }

        protected virtual void InvokeViewLoaded(object arg)
        {
        }

        protected virtual void InvokeViewUnloaded(object arg)
        {
        }

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// An item of the program's lists; it tells of its changes.
    /// </summary>
    public abstract class DomainObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class DomainEventArgs : System.EventArgs
    {
        public System.Exception Exception { get; set; }
        public object UserState { get; set; }
    }

    public enum DirectoryItemType
    {
        Root,
        Computer,
        OrgUnit
    }
}

namespace UFH.Application.Models.ModelBase
{
    using System.Collections.ObjectModel;

    public interface ISelectableItem
    {
        bool? IsSelected { get; set; }
    }

    public interface ISelectableTreeItem<T> : ISelectableItem
    {
        ObservableCollection<T> Items { get; set; }
    }

    /// <summary>
    /// What a wizard reads from the main window's model.
    /// </summary>
    public interface IMainViewModel
    {
        string CurrentDomainName { get; }
    }
}
