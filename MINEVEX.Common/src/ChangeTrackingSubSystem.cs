/*
 * Keeps a map of change listeners keyed by session ID and pushes change items to every listener in
 * it. RegisterListener wraps each listener in a RemoteChangeTrackingListenerProxy, and
 * UnregisterListener removes an entry by the session ID the caller's listener reports.
 * NotifyChanged hands the same item array to each listener in turn and then drops every listener
 * whose call threw. All three operations run under the same lock, so a broadcast never sees the
 * map change part way through.
 */
namespace MINEVEX.Common
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Security.Authentication;

    public class ChangeTrackingSubSystem : IChangeTrackingSubSystem
    {
        #region Fields

        /// <summary>
        /// Fixed value returned by Identifier; it is the same for every instance.
        /// </summary>
        private static readonly Guid SubSystemId = new Guid("{8E8C8B2B-1E58-4fa0-A7D4-90132CCAEB8B}");

        private const string SubSystemName = "ChangesTracking";

        /// <summary>
        /// One entry per session ID: when the same ID registers twice, the first proxy stays and
        /// the later one is ignored.
        /// </summary>
        private readonly Dictionary<Guid, IChangeTrackingListener> _listeners = new Dictionary<Guid, IChangeTrackingListener>();

        /// <summary>
        /// Guards _listeners in every method. Listener callbacks run while it is held, so register
        /// and unregister calls wait until a running broadcast has finished.
        /// </summary>
        private readonly Object _syncObj = new Object();

        #endregion

        #region Properties

        public string Name
        {
            get { return ChangeTrackingSubSystem.SubSystemName; }
        }

        public Guid Identifier
        {
            get { return SubSystemId; }
        }

        #endregion

        #region Methods

        public void RegisterListener(IChangeTrackingListener listener)
        {
            if (listener == null)
            {
                return;
            }

            lock (this._syncObj)
            {
                // The proxy reads the listener's SessionId once in its constructor and keeps it,
                // so the ID used as the key cannot change later.
                var remoteProxy = new RemoteChangeTrackingListenerProxy(listener);
                Guid listenerId;
                try
                {
                    listenerId = remoteProxy.SessionId;
                }
                catch (InvalidCredentialException e)
                {
                    // The failure is logged and rethrown to the caller; nothing has been added to
                    // the map at this point.
                    LogHelper.Trace(TraceEventType.Error, "RegisterListener() cannot get console listener session ID: {0}", e);
                    throw;
                }

                if (!this._listeners.ContainsKey(listenerId))
                {
                    LogHelper.Trace(TraceEventType.Verbose, "ChangeTracking.RegisterListener {0} /Count before {1}/", listenerId, this._listeners.Count);
                    this._listeners.Add(listenerId, remoteProxy);
                }
                else
                {
                    LogHelper.Trace(TraceEventType.Verbose, "ChangeTracking.RegisterListener {0} alredy exist!", listenerId);
                }
            }
        }

        public void UnregisterListener(IChangeTrackingListener listener)
        {
            if (listener == null)
            {
                return;
            }

            lock (this._syncObj)
            {
                Guid listenerId;
                try
                {
                    // The ID is read from the caller's listener object, so any listener that
                    // reports the same session ID removes the stored proxy.
                    listenerId = listener.SessionId;
                }
                catch (InvalidCredentialException e)
                {
                    LogHelper.Trace(TraceEventType.Error, "UnregisterListener() cannot get console listener session ID: {0}", e);
                    throw;
                }

                if (this._listeners.ContainsKey(listenerId))
                {
                    LogHelper.Trace(TraceEventType.Verbose, "ChangeTracking.UnregisterListener {0} /Count before {1}/", listenerId, this._listeners.Count);
                    this._listeners.Remove(listenerId);
                }
                else
                {
                    // An unknown ID is only logged, so unregistering twice is harmless.
                    LogHelper.Trace(TraceEventType.Verbose, "ChangeTracking.UnregisterListener {0} don't exist!", listenerId);
                }
            }
        }

        public void NotifyChanged(IChangesTrackingItem item, Boolean exceptSelfSession)
        {
            // A single item is sent as a one-element array; listeners always receive an array.
            NotifyChanged(new[] {item}, exceptSelfSession);
        }

        private void NotifyChanged(IChangesTrackingItem[] items, Boolean exceptSelfSession)
        {
            // Failing IDs are collected first and removed after the loop, because removing entries
            // from a Dictionary while enumerating it makes the enumerator throw.
            var faultyListenerIds = new List<Guid>();
            lock (this._syncObj)
            {
                // Notify client sessions
                foreach (var pair in this._listeners)
                {
                    try
                    {
                        // Any exception marks only this listener as faulty; the remaining
                        // listeners still get the items.
                        pair.Value.Changed(items);
                    }
                    catch (Exception)
                    {
                        faultyListenerIds.Add(pair.Key);
                    }
                }

                foreach (var id in faultyListenerIds)
                {
                    this._listeners.Remove(id);
                }
            }
        }

        #endregion
    }
}
