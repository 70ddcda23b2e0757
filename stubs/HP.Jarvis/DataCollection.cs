// Stand-in for the HP Jarvis SDK's data collection service and its data valve (HP.Jarvis.DataCollection), a cloud service.
// Plain: the valve passes each tree through as a success, but refuses a CDM tree that is not JSON; registering a printer
// stores it, and fetching filters answers a registered printer with an HTTP response holding its stored registration as
// JSON and an unregistered one with a failure.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using HP.Jarvis.Http;
using FilteredObject = HP.Jarvis.DataCollection.platforms.shared.DataCollectionService.DataValve.FilteredObject;

namespace HP.Jarvis.DataCollection
{
    public static class JarvisDataCollectionEventName
    {
        public const string CdmEvent = "CdmEvent";
        public const string CdmEventStatus = "CdmEventStatus";
    }

    public interface IDataCollectionServiceConfigurationProvider
    {
        Configuration DataCollectionServiceConfiguration { get; }
        string DataCollectionServiceAccountId();
    }

    public interface IDeviceDataValveClient
    {
    }

    public class Configuration
    {
        public enum Stack { prod, limited, dev, local }
        public enum ProcessingState { SecondaryValveWithPrimaryFallback }

        public class DataIngress
        {
            public string clientId;
        }

        public DataIngress dataIngress;

        public Configuration(Stack valveStack, Stack dataIngressStack, string dataIngressClientId, string valveClientId, string valveBaseUrl, string dataIngressBaseUrl,
            int queueMaximumEventAge, int queueMaximumEventCount, int filterCacheExpiry, int batchingMaximumEventPerNotification, int batchingMinimumEventPerNotification,
            int batchingMaximumEventAge, int batchingEvaluationFrequency, ProcessingState processingState)
        {
            dataIngress = new DataIngress { clientId = dataIngressClientId };
        }

        public bool IsVerboseLoggingEnabled { get; set; }
        public bool AllowQueue { get; set; }
        public bool AllowBatching { get; set; }
        public int BatchingMaximumEventPerNotification { get; set; }
        public int BatchingMinimumEventPerNotification { get; set; }
        public int BatchingMaximumEventAge { get; set; }
        public int BatchingEvaluationFrequency { get; set; }
    }

    public class Printer
    {
        public Printer(string uuid, string countryAndRegionName, string productNumber, string firmwareVersion)
        {
            Uuid = uuid; CountryAndRegionName = countryAndRegionName; ProductNumber = productNumber; FirmwareVersion = firmwareVersion;
        }

        public string Uuid { get; }
        public string CountryAndRegionName { get; }
        public string ProductNumber { get; }
        public string FirmwareVersion { get; }
    }

    public class PrinterRequest
    {
        public string Href { get; set; }
        public string HttpRequestMethod { get; set; }
    }

    public class PrinterResponse
    {
        public string Tree { get; set; }
        public string ContentType { get; set; }
    }

    public class PrinterInfo
    {
        public string MakeAndModel { get; set; }
        public string ProductNumber { get; set; }
        public string SkuIdentifier { get; set; }
        public string FirmwareVersion { get; set; }
        public string CdmDiscoveryTree { get; set; }
    }

    public class DataCollectionService
    {
        public static DataCollectionService Shared { get; } = new DataCollectionService();

        private readonly Dictionary<string, Printer> _printers = new Dictionary<string, Printer>();

        public IDataCollectionServiceConfigurationProvider ConfigurationProvider { get; set; }

        public static class ControlledData
        {
            public abstract class ResultType<T>
            {
                public bool IsSuccess { get { return this is Success; } }
                public T GetSuccessValue() { return this is Success s ? s.Value : default(T); }
                public Exception GetErrorValue() { return (this as Failure)?.Error; }

                public class Success : ResultType<T>
                {
                    public Success(T value) { Value = value; }
                    internal T Value { get; }
                }

                public class Failure : ResultType<T>
                {
                    public Failure(Exception error) { Error = error; }
                    internal Exception Error { get; }
                }
            }
        }

        public class ValveFilterError : Exception
        {
            public ValveFilterError(string errorType, string reason) : base(reason) { ErrorType = errorType; Reason = reason; }

            public string ErrorType { get; }
            public string Reason { get; }
            public string ToJson() { return JsonSerializer.Serialize(new { ErrorType, Reason }); }
        }

        public class ValveControllerMetaData
        {
            public ValveControllerMetaData(string assetUnit, string deviceId, string appInstanceId, string tenantId, string assetType, string accountLoginId,
                string stratusUserId, string modelNumber, string edgeType, string eventSchemaVersion)
            {
                AssetUnit = assetUnit; AppInstanceId = appInstanceId; AssetType = assetType; AccountLoginId = accountLoginId; StratusUserId = stratusUserId;
            }

            public string AssetUnit { get; }
            public string AppInstanceId { get; }
            public string AssetType { get; }
            public string AccountLoginId { get; }
            public string StratusUserId { get; }

            public Dictionary<string, object> ToDictionary()
            {
                return new Dictionary<string, object> { { "assetUnit", AssetUnit }, { "appInstanceId", AppInstanceId }, { "assetType", AssetType },
                    { "accountLoginId", AccountLoginId }, { "stratusUserId", StratusUserId } };
            }
        }

        public struct SimpleUiEvent
        {
            public SimpleUiEvent(string action, string screenName, string activity, string screenPath, string screenMode, string controlName, string controlDetail, string actionAuxParams)
            {
                Action = action; ScreenName = screenName; Activity = activity; ScreenPath = screenPath; ScreenMode = screenMode; ControlName = controlName; ControlDetail = controlDetail;
            }

            public string Action { get; set; }
            public string ScreenName { get; set; }
            public string Activity { get; set; }
            public string ScreenPath { get; set; }
            public string ScreenMode { get; set; }
            public string ControlName { get; set; }
            public string ControlDetail { get; set; }
        }

        // A CDM telemetry event: its detail under the category's schema (eventDetailType).
        public class DataValveCDMEvent
        {
            private readonly Dictionary<dynamic, dynamic> _eventDetail;
            private readonly string _eventCategory;
            private readonly string _eventDetailType;

            public DataValveCDMEvent(Dictionary<dynamic, dynamic> eventDetail, string eventCategory, string eventDetailType)
            {
                _eventDetail = eventDetail; _eventCategory = eventCategory; _eventDetailType = eventDetailType;
            }

            public Dictionary<dynamic, dynamic> ToEventData()
            {
                return new Dictionary<dynamic, dynamic> { { "eventDetailType", _eventDetailType }, { "eventCategory", _eventCategory }, { "eventDetail", _eventDetail } };
            }
        }

        public class CDMObject
        {
            public string TreeGun { get; set; }
            public string Tree { get; set; }
        }

        public class LEDMObject
        {
            public string ResourceUri { get; set; }
            public string Tree { get; set; }
        }

        public Task FilterCDMTrees(CDMObject[] trees, ValveControllerMetaData metadata, Action<ControlledData.ResultType<CDMObject>[]> callback)
        {
            callback(trees.Select(t => IsJson(t.Tree) ? new ControlledData.ResultType<CDMObject>.Success(t)
                : (ControlledData.ResultType<CDMObject>)new ControlledData.ResultType<CDMObject>.Failure(new ValveFilterError("invalidTree", "not JSON: " + t.TreeGun))).ToArray());
            return Task.CompletedTask;
        }

        public Task FilterLEDMTrees(LEDMObject[] trees, ValveControllerMetaData metadata, Action<ControlledData.ResultType<LEDMObject>[]> callback)
        {
            callback(trees.Select(t => new ControlledData.ResultType<LEDMObject>.Success(t)).ToArray());
            return Task.CompletedTask;
        }

        public Task FilterPrinterTree(PrinterRequest request, PrinterResponse response, PrinterInfo printerInfo, ValveControllerMetaData metadata,
            Action<ControlledData.ResultType<FilteredObject>[]> callback)
        {
            callback(new[] { new ControlledData.ResultType<FilteredObject>.Success(new FilteredObject { ResourceId = request.Href, Tree = response.Tree }) });
            return Task.CompletedTask;
        }

        public void InvalidateCache()
        {
        }

        private static bool IsJson(string tree)
        {
            try
            {
                JsonDocument.Parse(tree ?? string.Empty).Dispose();
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        public async Task RegisterPrinter(Printer printer, Func<ControlledData.ResultType<object>, Task> callback)
        {
            lock (_printers) { _printers[printer.Uuid ?? string.Empty] = printer; }
            await callback(new ControlledData.ResultType<object>.Success(printer));
        }

        public async Task GetPrinterFilters(string uuid, Func<ControlledData.ResultType<object>, Task> callback)
        {
            Printer printer;
            lock (_printers) { _printers.TryGetValue(uuid ?? string.Empty, out printer); }
            await callback(printer != null
                ? new ControlledData.ResultType<object>.Success(new HPHttpResponseMessageFacade(new HttpResponseMessage { Content = new StringContent(JsonSerializer.Serialize(printer)) }))
                : new ControlledData.ResultType<object>.Failure(new KeyNotFoundException("printer not registered: " + uuid)));
        }
    }
}

namespace HP.Jarvis.DataCollection.platforms.shared.DataCollectionService.DataValve
{
    public class FilteredObject
    {
        public string ResourceId { get; set; }
        public string Tree { get; set; }
    }
}
