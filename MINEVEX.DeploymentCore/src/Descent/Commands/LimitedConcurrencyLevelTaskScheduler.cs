using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace MINEVEX.DeploymentCore.Descent.Commands.Transport
{
    /// <summary>
    /// Runs at most the given number of tasks at a time; the others wait their turn.
    /// </summary>
    public sealed class LimitedConcurrencyLevelTaskScheduler : TaskScheduler
    {
        private readonly TaskScheduler _limited;
        private readonly int _maximumConcurrencyLevel;

        public LimitedConcurrencyLevelTaskScheduler(int maximumConcurrencyLevel)
        {
            _maximumConcurrencyLevel = maximumConcurrencyLevel;
            _limited = new ConcurrentExclusiveSchedulerPair(Default, maximumConcurrencyLevel).ConcurrentScheduler;
        }

        public override int MaximumConcurrencyLevel => _maximumConcurrencyLevel;

        protected override void QueueTask(Task task)
        {
            Task.Factory.StartNew(() => TryExecuteTask(task), CancellationToken.None, TaskCreationOptions.None, _limited);
        }

        protected override bool TryExecuteTaskInline(Task task, bool taskWasPreviouslyQueued) => false;

        protected override IEnumerable<Task> GetScheduledTasks() => Enumerable.Empty<Task>();
    }
}
