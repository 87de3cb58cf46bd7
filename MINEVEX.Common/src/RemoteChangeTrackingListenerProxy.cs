/*
 * Wraps a change listener, keeps the session ID it reported at construction, and forwards each
 * Changed call to it unchanged.
 */
namespace MINEVEX.Common
{
using System;

internal class RemoteChangeTrackingListenerProxy : IChangeTrackingListener
{
    #region Fields

    private readonly IChangeTrackingListener _realListener;

    private readonly Guid _sessionId;

    #endregion

    #region Constructors and Destructors

    public RemoteChangeTrackingListenerProxy(IChangeTrackingListener realListener)
    {
        this._realListener = realListener;

        // Read once here, so SessionId later returns the stored value without calling the wrapped
        // listener.
        this._sessionId = realListener.SessionId;
    }

    #endregion

    #region Public Properties

    public Guid SessionId => this._sessionId;

    #endregion
    #region IChangeTrackingListener Members

    public void Changed(params IChangesTrackingItem[] items)
    {
        this._realListener.Changed(items);
    }

    #endregion
}
}
