// Stand-in for the HP Jarvis SDK's event service (HP.Jarvis.EventService): an in-process publisher and subscriber.
// A subscriber to an event name and publisher id receives, at once, each EventData that publisher publishes under that name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HP.Jarvis.EventService
{
    public class EventData : Dictionary<string, object>
    {
    }

    public class EventInfo
    {
        public string eventName;
        public EventData eventData;
    }

    public class Publisher
    {
        public string id { get; private set; }

        public static Publisher Create(string name)
        {
            return new Publisher { id = name + "-" + Guid.NewGuid().ToString("N") };
        }

        public void Publish(string eventName, EventData eventData)
        {
            Subscriber.Deliver(id, new EventInfo { eventName = eventName, eventData = eventData });
        }
    }

    public class Subscriber
    {
        private static readonly List<(Subscriber Owner, string EventName, string PublisherId, Action<EventInfo> Handler)> _subscriptions =
            new List<(Subscriber, string, string, Action<EventInfo>)>();

        public static Subscriber Create()
        {
            return new Subscriber();
        }

        public void Subscribe(string eventName, string publisherId, Action<EventInfo> handler)
        {
            lock (_subscriptions) { _subscriptions.Add((this, eventName, publisherId, handler)); }
        }

        public void Unsubscribe(string eventName, string publisherId)
        {
            lock (_subscriptions) { _subscriptions.RemoveAll(s => s.Owner == this && s.EventName == eventName && s.PublisherId == publisherId); }
        }

        internal static void Deliver(string publisherId, EventInfo eventInfo)
        {
            List<Action<EventInfo>> handlers;
            lock (_subscriptions)
            {
                handlers = _subscriptions.Where(s => s.EventName == eventInfo.eventName && s.PublisherId == publisherId).Select(s => s.Handler).ToList();
            }
            handlers.ForEach(h => h(eventInfo));
        }
    }
}
