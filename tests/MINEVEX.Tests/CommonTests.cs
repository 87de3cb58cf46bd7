using System;
using System.Threading;
using MINEVEX.Common;
using SimpleInjector;
using Xunit;
using static MINEVEX.Common.CompositionHelper;

namespace MINEVEX.Tests
{
    public class CommonTests
    {
        public interface IPlain { }

        [CreationPolicy(CreationPolicy.Singleton)]
        public interface ISingletonService { }

        public class NoPolicy : IPlain, ISingletonService { }

        [CreationPolicy(CreationPolicy.Transient)]
        public class TransientImplementation : ISingletonService { }

        public interface IOther { }

        public class Shared : IPlain, IOther { }

        public class Holder
        {
            public Holder(IScheduler first, IScheduler second) { this.First = first; this.Second = second; }
            public IScheduler First { get; }
            public IScheduler Second { get; }
        }

        private sealed class Listener : IChangeTrackingListener
        {
            public int Received;
            public Guid SessionId { get; } = Guid.NewGuid();
            public void Changed(params IChangesTrackingItem[] items) => this.Received += items.Length;
        }

        [Fact]
        public void LifestyleComesFromTheImplementationsPolicyThenTheServicesThenTransient()
        {
            var behavior = new AttributeBasedLifestyleSelectionBehavior();

            Assert.Same(Lifestyle.Transient, behavior.SelectLifestyle(typeof(ISingletonService), typeof(TransientImplementation)));
            Assert.Same(Lifestyle.Singleton, behavior.SelectLifestyle(typeof(ISingletonService), typeof(NoPolicy)));
            Assert.Same(Lifestyle.Transient, behavior.SelectLifestyle(typeof(IPlain), typeof(NoPolicy)));
        }

        [Fact]
        public void TwoInterfacesShareOneSingletonAndPerDependencyGivesEachItsOwn()
        {
            var helper = Composition.CreateIsolated();
            helper.RegisterSingleton<IPlain, IOther, Shared>();
            helper.Register<IScheduler, Scheduler>();
            helper.RegisterSingleton<Holder, Holder>();
            helper.Verify();

            Assert.Same(helper.Resolve<IPlain>(), helper.Resolve<IOther>());
            var holder = helper.Resolve<Holder>();
            Assert.NotSame(holder.First, holder.Second);
        }

        [Fact]
        public void LazyRegistrationsResolveOnFirstRead()
        {
            var helper = Composition.CreateIsolated();
            helper.Register<IPlain, NoPolicy>();
            helper.RegisterLazy<IPlain, NoPolicy>();
            helper.RegisterSingletonLazy<IOther, Shared>();

            var perDependency = helper.Resolve<Lazy<IPlain>>();
            Assert.False(perDependency.IsValueCreated);
            Assert.IsType<NoPolicy>(perDependency.Value);
            Assert.NotSame(perDependency, helper.Resolve<Lazy<IPlain>>());
            Assert.IsType<Shared>(helper.Resolve<Lazy<IOther>>().Value);
            Assert.Same(helper.Resolve<Lazy<IOther>>().Value, helper.Resolve<Lazy<IOther>>().Value);
        }

        [Fact]
        public void OverridingARegistrationIsRefusedUntilAllowed()
        {
            var helper = Composition.CreateIsolated();
            helper.Register<IPlain, NoPolicy>();

            Assert.Throws<InvalidOperationException>(() => helper.Register<IPlain, Shared>());

            helper.AllowOverridingRegistrations(true);
            helper.Register<IPlain, Shared>();
            Assert.IsType<Shared>(helper.Resolve<IPlain>());
        }

        [Fact]
        public void ChangesReachRegisteredListenersUntilTheyUnregister()
        {
            var tracking = new ChangeTrackingSubSystem();
            var listener = new Listener();
            var item = new ChangesTrackingItem(ChangeType.Changed, null);

            tracking.RegisterListener(listener);
            tracking.RegisterListener(listener);
            tracking.NotifyChanged(item, false);
            tracking.UnregisterListener(listener);
            tracking.NotifyChanged(item, false);

            Assert.Equal(1, listener.Received);
        }

        [Fact]
        public void SchedulerFiresAtItsIntervalAndStops()
        {
            using (var scheduler = new Scheduler())
            using (var fired = new SemaphoreSlim(0))
            {
                scheduler.SetInterval(TimeSpan.FromMilliseconds(20));
                scheduler.TimeoutCallback += (s, e) => fired.Release();

                Assert.True(scheduler.Start());
                Assert.False(scheduler.Start());
                Assert.True(fired.Wait(TimeSpan.FromSeconds(5)));
                Assert.True(fired.Wait(TimeSpan.FromSeconds(5)));

                scheduler.Stop();
                Assert.False(scheduler.IsEnabled);
            }
        }

        [Fact]
        public void TextWithoutArgumentsIsLoggedAsItIs()
        {
            using (var text = new System.IO.StringWriter())
            using (var listener = new System.Diagnostics.TextWriterTraceListener(text))
            {
                System.Diagnostics.Trace.Listeners.Add(listener);
                try
                {
                    LogHelper.Trace(System.Diagnostics.TraceEventType.Error, @"C:\ProgramData\Package Cache\{0A1B}\setup.exe");
                    LogHelper.Trace(System.Diagnostics.TraceEventType.Warning, "{0} files", 3);
                }
                finally
                {
                    System.Diagnostics.Trace.Listeners.Remove(listener);
                }
                Assert.Contains(@"Package Cache\{0A1B}\setup.exe", text.ToString());
                Assert.Contains("3 files", text.ToString());
            }
        }
    }
}
