/*
 * Wraps a single SimpleInjector container behind a process-wide Instance. Modules add
 * registrations to it, and then services are resolved from it. Register methods use the
 * per-dependency lifestyle, and RegisterSingleton methods use Lifestyle.Singleton. When a
 * registration gives no lifestyle, the container asks the attribute-based selection behavior. That
 * behavior reads a CreationPolicyAttribute from the implementation type first and then from the
 * service type.
 */
namespace MINEVEX.Common
{
using System;
using System.Linq;
using System.Collections.Generic;
using SimpleInjector;
using SimpleInjector.Advanced;

public class CompositionHelper : ICompositionHelper
{
    #region Nested Types

    /// <summary>
    /// Inherited = false, together with the inherit: false lookup below, means only attributes
    /// declared directly on the type count.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false, AllowMultiple = false)]
    public sealed class CreationPolicyAttribute : Attribute
    {
        #region Constructors and Destructors

        public CreationPolicyAttribute(CreationPolicy policy)
        {
            this.Policy = policy;
        }

        #endregion

        #region Public Properties

        public CreationPolicy Policy { get; private set; }

        #endregion
    }

    public enum CreationPolicy
    {
        Transient = 0,

        Scoped = 1,

        Singleton = 2

    } ;

    public class AttributeBasedLifestyleSelectionBehavior : ILifestyleSelectionBehavior
    {
        public Lifestyle SelectLifestyle(Type serviceType, Type implementationType)
        {
            const CreationPolicy DefaultPolicy = CreationPolicy.Transient;
            // The implementation's attribute wins. Example: a Singleton class that implements a
            // Scoped interface gets Singleton; with no attribute on either type, the result is
            // Transient.
            var attribute = implementationType.GetCustomAttributes(typeof(CreationPolicyAttribute), false).FirstOrDefault()
                            ?? serviceType.GetCustomAttributes(typeof(CreationPolicyAttribute), false).FirstOrDefault();

            var policy = (attribute == null) ? DefaultPolicy : ((CreationPolicyAttribute)attribute).Policy;

            switch (policy)
            {
                case CreationPolicy.Singleton:
                    return Lifestyle.Singleton;

                case CreationPolicy.Scoped:
                    return Lifestyle.Scoped;

                case CreationPolicy.Transient:
                    return Lifestyle.Transient;

                // Reached only by an out-of-range value cast to CreationPolicy, for example
                // (CreationPolicy)5.
                default:
                    return CompositionHelper.InstancePerDependencyLifestyle;
            }
        }
    }

    #endregion
    #region Properties

    internal static Lifestyle InstancePerDependencyLifestyle { get; }
    public static ICompositionHelper Instance { get; }

    #endregion
    #region Fields

    private readonly Container _container;

    #endregion
    #region Constructors and Destructors

    /// <summary>
    /// The constructor is private, so the static Instance is the only helper and owns the only main
    /// container.
    /// </summary>
    private CompositionHelper()
    {
        this._container = new Container();
        this._container.Options.LifestyleSelectionBehavior = new AttributeBasedLifestyleSelectionBehavior();
    }

    static CompositionHelper()
    {
        // Assigned before Instance is created, so the lifestyle already exists for every
        // registration made through Instance.
        InstancePerDependencyLifestyle = new InstancePerDependencyLifestyle();
        Instance = new CompositionHelper();
    }

    #endregion
    #region ICompositionHelper Members

    public void Register<TIService, TService>() where TIService : class where TService : class, TIService
    {
        this._container.Register<TIService, TService>(CompositionHelper.InstancePerDependencyLifestyle);
    }

    public void Register<TIService>(Func<TIService> createAction) where TIService : class
    {
        this._container.Register(createAction, CompositionHelper.InstancePerDependencyLifestyle);
    }

    public void Register<TIService1, TIService2, TService>() 
        where TIService1 : class
        where TIService2 : class
        where TService : class, TIService1, TIService2
    {
        // One registration object serves both service types, so whatever it produces is shared
        // between them.
        var registration = CompositionHelper.InstancePerDependencyLifestyle.CreateRegistration<TService>(this._container);
        this._container.AddRegistration(typeof(TIService1), registration);
        this._container.AddRegistration(typeof(TIService2), registration);
    }

    public void RegisterLazy<TIService, TService>()
        where TIService : class
        where TService : class, TIService
    {
        // The Lazy resolves TIService when Value is first read, so TIService needs its own
        // registration in the container.
        this._container.Register<Lazy<TIService>>(() => new Lazy<TIService>(this.Resolve<TIService>), CompositionHelper.InstancePerDependencyLifestyle);
    } 

    public void RegisterSingleton<TIService, TService>()
        where TIService : class
        where TService : class, TIService
    {
        this._container.RegisterSingleton<TIService, TService>();
    }

    public void RegisterSingleton<TIService>
        (Func<TIService> createAction) where TIService : class
    {
        this._container.RegisterSingleton<TIService>(createAction);
    }

    public void RegisterSingleton<TIService1, TIService2, TService>()
        where TIService1 : class
        where TIService2 : class
        where TService : class, TIService1, TIService2
    {
        // A singleton registration shared by both interfaces, so resolving either interface
        // returns the same TService object.
        var registration = Lifestyle.Singleton.CreateRegistration<TService>(this._container);
        this._container.AddRegistration(typeof(TIService1), registration);
        this._container.AddRegistration(typeof(TIService2), registration);
    }

    /// <summary>
    /// Unlike RegisterLazy, the Lazy here resolves the concrete TService rather than TIService.
    /// </summary>
    public void RegisterSingletonLazy<TIService, TService>()
        where TIService : class
        where TService : class, TIService
    {
        // The Lazy is a singleton, so the TService it creates at the first read is kept for the
        // life of the container.
        this._container.RegisterSingleton<Lazy<TIService>>(() => new Lazy<TIService>(this.Resolve<TService>));
    }

    // Goes for some sort of component discovery.
    public void RegisterModules(IEnumerable<Type> moduleTypes)
    {
        // Each module type is registered in a throwaway container. Verify builds every instance in
        // the collection, and the initializer then runs RegisterDependencies against this helper's
        // main container. The throwaway container is disposed afterwards.
        using (var tempContainer = new Container())
        {
            tempContainer.RegisterCollection<IDependencyLocatorModule>(moduleTypes);
            tempContainer.RegisterInitializer<IDependencyLocatorModule>(module => module.RegisterDependencies(this));

            tempContainer.Verify();
        }
    }

    public void Verify()
    {
        this._container.Verify();
    }

    /// <summary>
    /// SimpleInjector locks the container after the first resolve, so all Register calls have to
    /// come before it.
    /// </summary>
    public T Resolve<T>() where T : class
    {
        return this._container.GetInstance<T>();
    }

    public void AllowOverridingRegistrations(Boolean allow)
    {
        // SimpleInjector throws on a duplicate registration unless this is set to true before the
        // second registration.
        this._container.Options.AllowOverridingRegistrations = allow;
    }

    #endregion
}
}
