/*
 * Runs a three-step wizard for picking workgroup targets. The first step either lists all
 * workgroups or loads the computers of one named workgroup. The second turns the checked tree
 * items into targets stored through the storage service. The third hands the credentials to the
 * parent view model for validation. Workgroup data comes from the discovery service, either
 * awaited directly or delivered through its GetWorkgroupCompleted event. A dirty flag decides
 * whether leaving the first step queries again or reuses the current tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using MINEVEX.Application.Models;
using MINEVEX.Application.Services;
using MINEVEX.Common;
using MINEVEX.Common.CompositionHelper;
using MINEVEX.DeploymentCore.Directory;
using Telerik.Windows.Controls;
using MINEVEX.Application.Extensions;

namespace MINEVEX.Application.ViewModels
{
  [CreationPolicy(CreationPolicy.NonShared)]
  public class StartScanWorkgroupViewModel : WizardViewModel
  {
    public const string SelectWorkgroup = "SelectWorkgroup";
    public const string SelectTargets = "SelectTargets";
    public const string SelectPort = "SelectPort";

    private ITargetsDiscoveryService _targetsDiscoveryService;
    private IStorageService _storage;

    /// <summary>
    /// Holds the items checked through CheckItemCommand and UncheckItemCommand. Checking the same
    /// item twice adds it twice. Its count gates leaving the target step.
    /// </summary>
    private readonly ICollection<object> _checkedItems;

    public ICollection<object> CheckedItems
    {
      get;
      set;
    }

    private ObservableCollection<DirectoryItem> _items;

    public ObservableCollection<DirectoryItem> Items
    {
      get { return _items; }
      set
      {
        _items = value;
        RaisePropertyChanged("Items");
      }
    }

    public DelegateCommand ExpandCommand { get; private set; }
    public DelegateCommand CheckItemCommand { get; private set; }
    public DelegateCommand UncheckItemCommand { get; private set; }

    private string _workgroupName;
    private bool _useCurrentNameDetermined;
    /// <summary>
    /// Starts true, so the first forward move from the workgroup step always queries. It is set
    /// again when WorkgroupName or EnumerateWorkgroups changes value, or when a workgroup load
    /// fails.
    /// </summary>
    private bool _workgroupCredentialsChanged = true;

    public string WorkgroupName
    {
      // In enumerate mode the name reads as null, which is why the EnumerateWorkgroups setter also
      // notifies WorkgroupName.
      get { return EnumerateWorkgroups ? null : _workgroupName; }
      set
      {
        if (_workgroupName != value)
          _workgroupCredentialsChanged = true;

        _workgroupName = value;
        RaisePropertyChanged("WorkgroupName");
      }
    }

    private bool _enumerateWorkgroups = true;

    public bool EnumerateWorkgroups
    {
      get { return _enumerateWorkgroups; }
      set
      {
        if (!(_enumerateWorkgroups == value))
          _workgroupCredentialsChanged = true;

        _enumerateWorkgroups = value;

        RaisePropertyChanged("EnumerateWorkgroups");
        RaisePropertyChanged("WorkgroupName");
      }
    }

    //Constructor
    public StartScanWorkgroupViewModel(ITargetsDiscoveryService targetsDiscoveryService, IStorageService storage)
    {
      _targetsDiscoveryService = targetsDiscoveryService;
      _storage = storage;

      SetSteps(null,
        SelectWorkgroup,
        SelectTargets,
        SelectPort);
      ExpandCommand = new DelegateCommand(InvokeExpand);
      CheckItemCommand = new DelegateCommand(InvokeCheckItem);
      UncheckItemCommand = new DelegateCommand(InvokeUncheckItem);
      _checkedItems = new Collection<object>();
    }

    #region Logic

    #region Trigger Invocation
    private void InvokeExpand(object arg)
    {
      var commandContext = (ExpandCommandContext)arg;
      var item = (DirectoryItem)commandContext.DirectoryItem;

      // Children are fetched only for a node whose Items list exists but is empty, so an already
      // loaded node completes at once. Otherwise completion comes from OnGetWorkgroupCompleted
      // through Success, which runs only when the service reports no exception.
      if (item != null && item.Items != null && !item.Items.Any())
        _targetsDiscoveryService.GetWorkgroup(item.Name, item, new OperationContext
        {
          Success = () => commandContext.RaiseCompleted(),
          UserState = this
        });
      else
        commandContext.RaiseCompleted();

    }

    private void InvokeCheckItem(object arg)
    {
      _checkedItems.Add(arg);
      var item = arg as ModelBase.ISelectableItem;
      if (item != null)
      {
        item.IsSelected = true;
      }
      // Checking clears a pending error such as the empty-selection message; unchecking leaves
      // Error as it is.
      Error = null;
    }

    private void InvokeUncheckItem(object arg)
    {
      _checkedItems.Remove(arg);
      var item = arg as ModelBase.ISelectableItem;
      if (item != null)
      {
        item.IsSelected = false;
      }
    }
    #endregion

    #region View Invocation

    protected override void InvokeViewLoaded(object arg)
    {
      base.InvokeViewLoaded(arg);

      // The current-domain default is applied only on the first load, so a later choice survives
      // returning to this view. The password is cleared on every load.
      if (!_useCurrentNameDetermined)
      {
        UseCurrentDomainForDeploy = HasCurrentDomainName;
        RaisePropertyChanged("UseCurrentCredentials");
        _useCurrentNameDetermined = true;
      }

      Password = null;
      // Removing before adding keeps a single subscription even when the view loads repeatedly.
      _targetsDiscoveryService.GetWorkgroupCompleted -= OnGetWorkgroupCompleted;
      _targetsDiscoveryService.GetWorkgroupCompleted += OnGetWorkgroupCompleted;
    }

    protected override void InvokeViewUnloaded(object arg)
    {
      base.InvokeViewUnloaded(arg);

      _targetsDiscoveryService.GetWorkgroupCompleted -= OnGetWorkgroupCompleted;

      // A null argument keeps the checked items; only an unload with an argument discards them.
      if (arg != null)
        _checkedItems.Clear();
    }
    #endregion

    private async Task<GetDirectoryItemsEventArgs> GetWorkgroups()
    {
      var e = await _targetsDiscoveryService.GetWorkgroups(this);
      // A result carrying an exception becomes null, like a thrown exception caught by TryAction,
      // so the caller treats both as no workgroups.
      return e.Exception == null ? e : null;
    }


    protected override async void OnStepChanging(Action success, string previousStep, ChangeStepCommandContext context)
    {
      if (previousStep == SelectWorkgroup && context.IsForward(CurrentStepIndex))
      {
        Error = null;

        // A blank name is rejected only when a specific workgroup is requested.
        if (string.IsNullOrEmpty(WorkgroupName) && !EnumerateWorkgroups)
        {
          Error = "Please specify Workgroup";
          return;
        }

        // When name and mode are unchanged since the last successful load, no query runs and
        // success is called at once, keeping the current tree and checks.
        if (_workgroupCredentialsChanged)
        {
          IsBusy = true;
          // A new query invalidates earlier checks, so they are dropped before the tree is
          // replaced.
          _checkedItems.Clear();
          
          //Groups enumeration
          if (EnumerateWorkgroups)
          {
            var groups = await TryAction(GetWorkgroups());

            Items =
                new ObservableCollection<DirectoryItem>(groups != null ? groups.Items : Enumerable.Empty<DirectoryItem>());

            IsBusy = false;

            if (Items.Any())
            {
              base.OnStepChanging(success, previousStep, context);                            
              // Cleared only after a non-empty result, so an empty or failed enumeration is
              // retried next time.
              _workgroupCredentialsChanged = false;
            }
            else
              Error = "No Workgroups found";
          }

          //Workgroup computers enumeration
          else
          {
            // A null parent makes OnGetWorkgroupCompleted replace the top-level Items; IsBusy and
            // success are handled there.
            _targetsDiscoveryService.GetWorkgroup(WorkgroupName, null,
              new OperationContext
              {
                Success = success,
                UserState = this
              });

            // Cleared before the event arrives; OnGetWorkgroupCompleted sets it back to true on
            // failure, so the next forward move queries again.
            _workgroupCredentialsChanged = false;
          }
        }
        else
          success();
      }

      else if (previousStep == SelectTargets && context.IsForward(CurrentStepIndex))
      {
        if(_checkedItems == null || _checkedItems.Count == 0)
        {
          Error = "Please select at least one item";
        }
        else
        {
          var items =  Items.GetSelectedItemsWithItemsPriority<DirectoryItem>()
            .OfType<DirectoryItem>()
            .ToArray();

        
          // The checked count and the tree's selection can disagree. When no DirectoryItem is
          // actually selected, the stale checks are cleared.
          if(items.Length == 0)
          {
            Error = "Please select at least one item";
            _checkedItems.Clear();
            return;
          }

          CheckIfCanUseCurrentCredentials(items);

          _storage.SetValue("CheckedDirectoryItems", items);        

          // Lists each distinct LdapPath once; for example, three computers under two workgroup
          // paths give two entries.
          var workGroups = DevicesSourceDescription.GetNetworkDescription(items
            .GroupBy(i => i.LdapPath)
            .Select(i => i.Key)
            .Distinct()
            .ToArray());


          _storage.SetValue("DevicesSourceDescription", new DevicesSourceDescription
          {
            Type = ETargetsDiscovererType.Workgroup,
            Description = workGroups
          });

          success();
        }
      }

      else if (previousStep == SelectPort && context.IsForward(CurrentStepIndex))
      {
        var parent = ParentViewModel as ModelBase.IMainViewModel;
        if (parent != null)
        {
          parent.Login = Login;
          parent.Password = Password;

          string errorMessage;

          // With the current domain chosen, short-circuiting skips ValidateCredentials, and
          // errorMessage is left unused.
          if (UseCurrentDomainForDeploy || parent.ValidateCredentials(out errorMessage))
          {
            success();
          }
          else
          {
            Error = errorMessage;
          }
        }
        else
        {
          success();
        }
      }
      else
      {
        // Moving back clears the error so a message from a later step does not show on an earlier
        // one.
        if(context.IsBackward(CurrentStepIndex))
        {
          Error = null;
        }
        base.OnStepChanging(success, previousStep, context);
      }
    }

    protected override void OnStepChanged()
    {
      Error = null;
    }

    private void CheckIfCanUseCurrentCredentials(DirectoryItem[] selectedItems)
    {
      UseCurrentCredentials = IsOnlyLocalComputer(selectedItems);
    }

    private bool IsOnlyLocalComputer(DirectoryItem[] selectedItems)
    {
      var result = true;

      // Current credentials are allowed only for one local, non-root item. Two or more items
      // return false at once, while an empty array leaves result true.
      if (selectedItems.Length > 1)
        return false;

      foreach (var item in selectedItems)
      {
        if (item.Type == DirectoryItemType.Root)
          return false;

        if (!_targetsDiscoveryService.IsLocalAddress(item.Name))
        {
          result = false;
          break;
        }
      }
      
      return result;
    }
    #endregion
    #region Events

    private void OnGetWorkgroupCompleted(object sender, GetDirectoryItemsEventArgs e)
    {
      OperationContext context = (OperationContext)e.UserState;
      // Completions are matched to this instance through the UserState set with the request;
      // others are ignored.
      if (context.UserState != this)
        return;

      IsBusy = false;

      if (e.Exception == null)
      {
        // A null Parent means the top-level query from the workgroup step. Otherwise the results
        // become the children of the expanded node. In both cases they are sorted by Name.
        if (e.Parent == null)
          Items = new ObservableCollection<DirectoryItem>(e.Items.OrderBy(o => o.Name));
        else
          e.Parent.Items = new ObservableCollection<DirectoryItem>(e.Items.OrderBy(o => o.Name));

        Error = null;
        context.Success();
      }
      else
      {
        Error = "No Workgroups found";
        _workgroupCredentialsChanged = true;
      }
    }
    #endregion

    #region Exception Processor
    /// <summary>
    /// Catches any exception from the task, logs its type, message and stack trace, and returns
    /// null, so callers see a failure only as a null result.
    /// </summary>
    private async Task<T> TryAction<T>(Task<T> task) where T : class
    {
      T taskResult = null;
      try
      {
        taskResult = await task;
      }
      catch (Exception ex)
      {
        TryActionException(ex);
      }

      return taskResult;
    }

    private void TryActionException(Exception ex)
    {
      LogHelper.Trace(TraceEventType.Error, $"TryAction error: {ex.GetType()} {ex.Message}{Environment.NewLine}{ex.StackTrace}");
    }

    #endregion
  }
}
