// Stand-in for the maker's logging library Hp.Bridge.Logging: an EventSource with the Info and Error events the product writes.
using System.Diagnostics.Tracing;

namespace Hp.Bridge.Logging
{
    [EventSource(Name = "Hp-Bridge-Logging")]
    public sealed class DiagnosticsEventSource : EventSource
    {
        public static readonly DiagnosticsEventSource Log = new DiagnosticsEventSource();

        [Event(1, Level = EventLevel.Informational)]
        public void Info(string message) { WriteEvent(1, message); }

        [Event(2, Level = EventLevel.Error)]
        public void Error(string message) { WriteEvent(2, message); }
    }
}
