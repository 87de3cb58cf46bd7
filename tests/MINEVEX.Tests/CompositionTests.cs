using MINEVEX.Common;
using Xunit;

namespace MINEVEX.Tests
{
    /// <summary>
    /// The program's start as far as it runs here: the library modules App.OnStartup registers,
    /// composed in the process-wide helper and verified.
    /// </summary>
    public class CompositionTests
    {
        [Fact]
        public void TheModulesAppRegistersComposeAndVerify()
        {
            var helper = Composition.Instance;

            Assert.Same(helper.Resolve<IChangeTrackingSubSystem>(), helper.Resolve<IChangeTrackingSubSystem>());
            Assert.NotSame(helper.Resolve<IScheduler>(), helper.Resolve<IScheduler>());
            Assert.Same(helper.Resolve<MINEVEX.Core.IMineVexManager>(), helper.Resolve<MINEVEX.Core.IMineVexManager>());
        }
    }
}
