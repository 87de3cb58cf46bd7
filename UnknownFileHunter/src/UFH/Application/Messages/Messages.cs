using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UFH.Application.Messages
{
    public enum MessageTypes
    {
        StartScan,
        StopScan
    }

    /// <summary>
    /// A request to a view: what is asked, and what to call with the answer.
    /// </summary>
    public class AppMessage<T>
    {
        public MessageTypes Type { get; set; }
        public Action<T> Action { get; set; }
    }

    /// <summary>
    /// Marks a method that receives the messages of its one parameter's type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MessageReceiverAttribute : Attribute
    {
    }

    /// <summary>
    /// Delivers each message to the [MessageReceiver] methods of the registered listeners whose
    /// parameter takes it.
    /// </summary>
    public sealed class MessageManager
    {
        private readonly List<object> _listeners = new List<object>();

        public static MessageManager Instance { get; } = new MessageManager();

        public void RegisterListener(object listener)
        {
            lock (_listeners)
            {
                _listeners.Add(listener);
            }
        }

        public void Send(object message)
        {
            object[] listeners;
            lock (_listeners)
            {
                listeners = _listeners.ToArray();
            }
            foreach (var listener in listeners)
            {
                foreach (var method in listener.GetType().GetMethods().Where(m => m.GetCustomAttribute<MessageReceiverAttribute>() != null))
                {
                    var parameters = method.GetParameters();
                    if (parameters.Length == 1 && parameters[0].ParameterType.IsInstanceOfType(message))
                    {
                        method.Invoke(listener, new[] { message });
                    }
                }
            }
        }
    }
}

namespace UFH.Application.Messages.AppMessages
{
    /// <summary>
    /// Tells the search box which list its text filters.
    /// </summary>
    public class FilterMessage
    {
        public object Target { get; set; }
    }
}

namespace UFH.Application.Models
{
    using UFH.Application.Messages;
    using UFH.Application.Messages.AppMessages;

    /// <summary>
    /// The messages the views send each other (in the namespace the views import).
    /// </summary>
    public static class AppMessages
    {
        public static MessageSender<FilterMessage> FilterMessages { get; } = new MessageSender<FilterMessage>();
    }

    public sealed class MessageSender<T> where T : new()
    {
        public void Send(Action<T> configure)
        {
            var message = new T();
            configure(message);
            MessageManager.Instance.Send(message);
        }
    }
}
