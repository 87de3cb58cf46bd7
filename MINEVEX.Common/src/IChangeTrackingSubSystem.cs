namespace MINEVEX.Common
{
using System;

public interface IChangeTrackingSubSystem
{
    string Name { get; }

    Guid Identifier { get; }

    void RegisterListener(IChangeTrackingListener listener);

    void UnregisterListener(IChangeTrackingListener listener);

    void NotifyChanged(IChangesTrackingItem item, Boolean exceptSelfSession);
}
}
