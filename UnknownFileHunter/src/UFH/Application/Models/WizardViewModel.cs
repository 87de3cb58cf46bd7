using System;

using Telerik.Windows.Controls;

namespace UFH.Application.Models
{
    /// <summary>
    /// Represents a wizard view model.
    /// </summary>
    public class WizardViewModel : ViewModel
    {
        /// <summary>
        /// Occurs when completed.
        /// </summary>
        public event EventHandler Completed;
        /// <summary>
        /// Occurs when cancelled.
        /// </summary>
        public event EventHandler Cancelled;

        /// <summary>
        /// Gets the change step command.
        /// </summary>
        /// <value>
        /// The change step command.
        /// </value>
        public DelegateCommand ChangeStepCommand { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WizardViewModel"/> class.
        /// </summary>
        public WizardViewModel()
        {
            // The command argument must be a ChangeStepCommandContext. InvokeChangeStep casts it
            // directly, so any other argument type throws InvalidCastException.
            ChangeStepCommand = new DelegateCommand(InvokeChangeStep);
            // Cancel starts enabled and UpdateState never changes it. Only subclasses can turn it
            // off.
            IsCancelEnabled = true;
        }

        /// <summary>
        /// Gets the parent view model.
        /// </summary>
        public object ParentViewModel
        {
            get
            {
                // This is read again on every access. It requires Application.Current and its
                // MainWindow to exist when the property is read.
                return System.Windows.Application.Current.MainWindow.DataContext;
            }
        }

        /// <summary>
        /// Gets the total number of steps.
        /// </summary>
        /// <value>
        /// The total number of steps.
        /// </value>
        public int StepsCount
        {
            get
            {
                // SetSteps must have been called first, or this throws on the null array.
                return _steps.Length;
            }
        }

        /// <summary>
        /// Entries may be null. Only leading null entries are skipped, once, when the view loads.
        /// </summary>
        protected string[] _steps;
        private bool _isNextEnabled;
        private bool _isBackEnabled;
        private bool _isFinishEnabled;
        private bool _isCancelEnabled;

        private int _currentStepIndex;
        /// <summary>
        /// Index of the first non-null step. A navigation request below it cancels the wizard
        /// instead of moving.
        /// </summary>
        private int _entryIndex;
        private string _currentStep;

        private bool _useCurrentCredentials;
        private bool _useCurrentDomainForDeploy;

        private string _login;
        private string _password;

        /// <summary>
        /// Gets the current step name.
        /// </summary>
        /// <value>
        /// The current step name.
        /// </value>
        public string CurrentStep
        {
            get
            {
                return _currentStep;
            }
            private set
            {
                _currentStep = value;
                RaisePropertyChanged("CurrentStep");
            }
        }

        /// <summary>
        /// Gets the current step index.
        /// </summary>
        /// <value>
        /// The current step index.
        /// </value>
        public int CurrentStepIndex
        {
            get
            {
                return _currentStepIndex;
            }
            private set
            {
                _currentStepIndex = value;
                RaisePropertyChanged("CurrentStepIndex");
            }
        }

        /// <summary>
        /// Gets or sets whether next operation is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is possible to move to next step; otherwise, <c>false</c>.
        /// </value>       
        public bool IsNextEnabled
        {
            get
            {
                return _isNextEnabled;
            }
            protected set
            {
                _isNextEnabled = value;
                RaisePropertyChanged("IsNextEnabled");
            }
        }

        /// <summary>
        /// Gets or sets whether back operation is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is possible to move to previous step; otherwise, <c>false</c>.
        /// </value>   
        public bool IsBackEnabled
        {
            get
            {
                return _isBackEnabled;
            }
            protected set
            {
                _isBackEnabled = value;
                RaisePropertyChanged("IsBackEnabled");
            }
        }

        /// <summary>
        /// Gets or sets whether finish operation is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is possible to finish wizard; otherwise, <c>false</c>.
        /// </value>       
        public bool IsFinishEnabled
        {
            get
            {
                return _isFinishEnabled;
            }
            protected set
            {
                _isFinishEnabled = value;
                RaisePropertyChanged("IsFinishEnabled");
            }
        }

        /// <summary>
        /// Gets or sets whether cancel operation is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if it is possible to cancel wizard; otherwise, <c>false</c>.
        /// </value>   
        public bool IsCancelEnabled
        {
            get
            {
                return _isCancelEnabled;
            }
            protected set
            {
                _isCancelEnabled = value;
                RaisePropertyChanged("IsCancelEnabled");
            }
        }

        public virtual string NextName
        {
            get
            {
                return "Next";
            }
        }

        /// <summary>
        /// Initializes the steps.
        /// </summary>
        /// <param name="steps">The steps.</param>
        public void SetSteps(string[] steps)
        {
            // Keeps the array reference as given. It must be set before the view loads, because
            // InvokeViewLoaded indexes into it.
            _steps = steps;
        }

        /// <summary>
        /// Invokes when view loaded action.
        /// </summary>
        /// <param name="arg">The argument.</param>
        protected override void InvokeViewLoaded(object arg)
        {
            base.InvokeViewLoaded(arg);
            // Starts at -1 so that the loop's first increment lands on index 0.
            CurrentStepIndex = -1;
            // Skips leading null entries. For example, steps {null, "A", "B"} start on index 1. An
            // empty or all-null array runs past the end and throws IndexOutOfRangeException.
            do
            {
                CurrentStepIndex++;
                CurrentStep = _steps[CurrentStepIndex];
            }
            while (CurrentStep == null);
            // Remembered so that going back past the first shown step counts as cancelling.
            _entryIndex = CurrentStepIndex;
            UpdateState();
        }

        private void InvokeChangeStep(object arg)
        {
            var commandContext = (ChangeStepCommandContext)arg;
            // Overrides of OnStepChanging decide whether the lambda runs at all. CurrentStep is
            // passed as the step being left.
            OnStepChanging(() =>
            {
                // Any index at or past the end finishes the wizard. With 4 steps, Step 4
                // completes. OnCompleted runs before the Completed event, so subclass work is done
                // before subscribers react.
                if (commandContext.Step >= StepsCount)
                {
                    OnCompleted();
                    if (Completed != null)
                    {
                        Completed(this, EventArgs.Empty);
                    }
                }
                else
                {
                    // Because _entryIndex is never negative, any negative Step also lands here and
                    // cancels. OnCancelled runs before the Cancelled event.
                    if (commandContext.Step < _entryIndex)
                    {
                        OnCancelled();
                        if (Cancelled != null)
                        {
                            Cancelled(this, EventArgs.Empty);
                        }
                    }
                    else
                    {
                        // The index is set before CurrentStep, and UpdateState runs before
                        // OnStepChanged, so overrides and bindings see matching, refreshed state.
                        CurrentStepIndex = commandContext.Step;
                        CurrentStep = _steps[CurrentStepIndex];
                        UpdateState();
                        OnStepChanged();
                        // The context callback fires only on navigation, never on finish or
                        // cancel.
                        commandContext.RaiseCompleted();
                    };
                }
            }, CurrentStep, commandContext);
        }

        protected string CurrentDomainName
        {
            get
            {
                // Null when the main window's data context is not an IMainViewModel.
                var model = ParentViewModel as ModelBase.IMainViewModel;
                return model != null ? model.CurrentDomainName : null;
            }
        }

        public bool HasCurrentDomainName
        {
            get
            {
                // An empty name counts the same as no domain.
                return !string.IsNullOrEmpty(CurrentDomainName);
            }
        }

        /// <summary>
        /// Gets or sets whether current domain credentials should be used.
        /// </summary>
        /// <value>
        /// <c>true</c> if current domain credentials are used; otherwise, <c>false</c>.
        /// </value>
        public bool UseCurrentCredentials
        {
            get
            {
                // While a current domain name exists, this always reads true, whatever the stored
                // flag holds.
                return _useCurrentCredentials || HasCurrentDomainName;
            }
            set
            {
                // Writes are ignored while a domain name exists. Otherwise the value is copied
                // into UseCurrentDomainForDeploy, and Login and Password are re-announced because
                // their getters depend on that flag.
                if (UseCurrentCredentials == value || HasCurrentDomainName)
                    return;
                _useCurrentCredentials = value;
                _useCurrentDomainForDeploy = value;
                OnCredentialsChanged();
                RaisePropertyChanged("UseCurrentCredentials");
                RaisePropertyChanged("UseCurrentDomainForDeploy");
                RaisePropertyChanged("Login");
                RaisePropertyChanged("Password");
            }
        }

        public bool UseCurrentDomainForDeploy
        {
            get
            {
                return _useCurrentDomainForDeploy;
            }
            set
            {
                // Set before the notifications, so listeners to Login and Password read the new
                // masking state.
                _useCurrentDomainForDeploy = value;
                OnCredentialsChanged();
                RaisePropertyChanged("UseCurrentDomainForDeploy");
                RaisePropertyChanged("Login");
                RaisePropertyChanged("Password");
            }
        }

        public string Login
        {
            get
            {
                // Reads null while the current domain is used for deployment. The stored login is
                // kept and reappears when the flag is cleared.
                return UseCurrentDomainForDeploy ? null : _login;
            }
            set
            {
                _login = value;
                OnCredentialsChanged();
                RaisePropertyChanged("Login");
            }
        }

        public string Password
        {
            get
            {
                // Same masking as Login. The stored password survives while hidden.
                return UseCurrentDomainForDeploy ? null : _password;
            }
            set
            {
                _password = value;
                OnCredentialsChanged();
                RaisePropertyChanged("Password");
            }
        }

        /// <summary>
        /// Hook that runs after Login, Password or UseCurrentDomainForDeploy change, before their
        /// change notifications.
        /// </summary>
        protected virtual void OnCredentialsChanged()
        {

        }

        /// <summary>
        /// Updates the state.
        /// </summary>
        protected virtual void UpdateState()
        {
            // Single-step wizard: only Finish. First step: Next only. Last step: Back and Finish.
            // Middle steps: Back and Next.
            if (CurrentStepIndex == 0 && CurrentStepIndex == _steps.Length - 1)
            {
                IsBackEnabled = false;
                IsNextEnabled = false;
                IsFinishEnabled = true;
            }
            else
            {
                if (CurrentStepIndex == 0)
                {
                    IsBackEnabled = false;
                    IsNextEnabled = true;
                    IsFinishEnabled = false;
                }
                else
                {
                    if (CurrentStepIndex == _steps.Length - 1)
                    {
                        IsBackEnabled = true;
                        IsNextEnabled = false;
                        IsFinishEnabled = true;
                    }
                    else
                    {
                        IsBackEnabled = true;
                        IsNextEnabled = true;
                        IsFinishEnabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Called when change step requested.
        /// </summary>
        /// <param name="success">The action to be invoked when operation is successful.</param>
        /// <param name="previousStep">The previous step.</param>
        /// <param name="context">The context.</param>
        protected virtual void OnStepChanging(Action success, string previousStep, ChangeStepCommandContext context)
        {
            // The base class proceeds at once. An override may validate and call success later, or
            // never, which leaves the wizard on its current step.
            success();
        }

        /// <summary>
        /// Called when step changed.
        /// </summary>
        protected virtual void OnStepChanged()
        {

        }

        /// <summary>
        /// Called when completed.
        /// </summary>
        protected virtual void OnCompleted()
        {

        }

        /// <summary>
        /// Called when cancelled.
        /// </summary>
        protected virtual void OnCancelled()
        {

        }
    }
}
