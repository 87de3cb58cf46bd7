namespace MINEVEX.Common
{
using System;
using System.Linq.Expressions;
using SimpleInjector;

/// <summary>
/// Every dependency gets an instance of its own, which lives as long as the one that holds it. A
/// singleton that takes such a dependency is therefore no lifestyle mismatch.
/// </summary>
internal sealed class InstancePerDependencyLifestyle : Lifestyle
{
    public InstancePerDependencyLifestyle() : base("Instance Per Dependency")
    {
    }

    protected override int Length => 1000;

    protected override Registration CreateRegistrationCore<TService, TImplementation>(Container container)
    {
        return new PerDependencyRegistration(this, container, typeof(TImplementation), r => r.BuildTransientExpression<TService, TImplementation>());
    }

    protected override Registration CreateRegistrationCore<TService>(Func<TService> instanceCreator, Container container)
    {
        return new PerDependencyRegistration(this, container, typeof(TService), r => r.BuildTransientExpression(instanceCreator));
    }

    private sealed class PerDependencyRegistration : Registration
    {
        private readonly Type _implementationType;

        private readonly Func<PerDependencyRegistration, Expression> _build;

        public PerDependencyRegistration(Lifestyle lifestyle, Container container, Type implementationType, Func<PerDependencyRegistration, Expression> build)
            : base(lifestyle, container)
        {
            this._implementationType = implementationType;
            this._build = build;
        }

        public override Type ImplementationType => this._implementationType;

        public override Expression BuildExpression() => this._build(this);

        internal new Expression BuildTransientExpression<TService, TImplementation>() where TService : class where TImplementation : class, TService
            => base.BuildTransientExpression<TService, TImplementation>();

        internal new Expression BuildTransientExpression<TService>(Func<TService> instanceCreator) where TService : class
            => base.BuildTransientExpression(instanceCreator);
    }
}
}
