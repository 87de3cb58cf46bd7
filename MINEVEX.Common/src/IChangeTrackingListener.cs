namespace MINEVEX.Common
{
using System;

public interface IChangeTrackingListener
{
    Guid SessionId { get; }

    void Changed(params IChangesTrackingItem[] items);
}
}
