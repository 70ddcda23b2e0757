// Stand-in for the HP Jarvis SDK's value store (HP.Jarvis.ValueStore): an in-memory key-value store shared by the app.
using System.Collections.Generic;
using System.Linq;
using HP.Jarvis.DataCollection;

namespace HP.Jarvis.ValueStore
{
    public enum ReservedValueStoreKey
    {
        AppInstanceId,
        UcdeCorrelationId,
        UserProgramLevel,
        SelectedPrinterUuid,
        SelectedPrinterProductnNumber
    }

    public class PutKeyValueOption
    {
        public PutKeyValueOption(object key, string value)
        {
            Key = key; Value = value;
        }

        public object Key { get; }
        public string Value { get; }
    }

    public class ValueStoreService
    {
    }

    public class ValueStore
    {
        public static ValueStore Shared { get; } = new ValueStore();

        private readonly Dictionary<object, string> _values = new Dictionary<object, string>();

        public void Put(List<PutKeyValueOption> options)
        {
            lock (_values) { options.ForEach(o => _values[o.Key] = o.Value); }
        }

        // One result per key: the removed value, or a failure for a key the store did not hold.
        public List<DataCollectionService.ControlledData.ResultType<string>> Remove(List<object> keys)
        {
            lock (_values)
            {
                return keys.Select(k => _values.Remove(k, out var value)
                    ? (DataCollectionService.ControlledData.ResultType<string>)new DataCollectionService.ControlledData.ResultType<string>.Success(value)
                    : new DataCollectionService.ControlledData.ResultType<string>.Failure(new KeyNotFoundException(k.ToString()))).ToList();
            }
        }
    }
}
