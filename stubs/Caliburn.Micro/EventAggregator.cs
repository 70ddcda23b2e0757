// Stand-in for Caliburn.Micro's event aggregator (IEventAggregator, IHandle<T>, PublishOnUIThread); the package is not served here.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Caliburn.Micro
{
    public interface IHandle<TMessage>
    {
        void Handle(TMessage message);
    }

    public interface IEventAggregator
    {
        void Subscribe(object subscriber);
        void Publish(object message, Action<Action> marshal);
    }

    /// <summary>Hands each message to every subscriber that handles its type.</summary>
    public class EventAggregator : IEventAggregator
    {
        private readonly List<object> _subscribers = new List<object>();

        public void Subscribe(object subscriber)
        {
            lock (_subscribers) _subscribers.Add(subscriber);
        }

        public void Publish(object message, Action<Action> marshal)
        {
            object[] subscribers;
            lock (_subscribers) subscribers = _subscribers.ToArray();
            foreach (var subscriber in subscribers)
            {
                var handlers = subscriber.GetType().GetInterfaces().Where(i => i.IsGenericType
                    && i.GetGenericTypeDefinition() == typeof(IHandle<>) && i.GetGenericArguments()[0].IsInstanceOfType(message));
                foreach (var handler in handlers)
                    marshal(() => handler.GetMethod("Handle").Invoke(subscriber, new[] { message }));
            }
        }
    }

    public static class EventAggregatorExtensions
    {
        /// <summary>There is no UI thread here: the message is handed over on the caller's thread.</summary>
        public static void PublishOnUIThread(this IEventAggregator eventAggregator, object message)
        {
            eventAggregator.Publish(message, action => action());
        }
    }
}
