/*
 * Tests exercise DataCollection, the telemetry entry point: initialization, simple-UI, CDM and
 * prebuilt event publishing, value-store updates, login metadata, data-valve filtering and filter
 * fetching, plus CommonConventionsPerServer's per-stack and per-region addresses. Most tests start
 * an instance with fixed ids through Started, which also subscribes a list to the CdmEvent
 * publications carrying that instance's publisher id. Assertions then walk each EventData's
 * "events" list, its "eventDetail" dictionaries and its "valveControllerMetadata" through Event,
 * Detail and Meta. Held removes what it reads from the shared ValueStore, so a checked key does
 * not leak into later checks. CommonConventionsPerServer keeps a static singleton that is reset by
 * reflection before each Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CDMTelemetry;
using HP.Jarvis.Auth;
using HP.Jarvis.DataCollection;
using HP.Jarvis.DevSettings;
using HP.Jarvis.DeviceSvcs;
using HP.Jarvis.DeviceSvcs.CdmBaseTypes;
using HP.Jarvis.EventService;
using HP.Jarvis.Logger;
using HP.Jarvis.SwaggerSvcs.Portal;
using HP.Jarvis.SysUtils;
using HP.Jarvis.ValueStore;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    public class TelemetryTests
    {
        /// <summary>
        /// Used as the app instance id throughout and read back from the value store and the valve
        /// metadata; it must differ from Guid.Empty, which Initialize refuses.
        /// </summary>
        private const string AppId = "0a1b2c3d-0000-4000-8000-00000000e5e5";

        public enum ScanOutcome { Completed }

        /// <summary>
        /// Detail object sent as CDM event detail; the tests show string and enum values
        /// lower-cased ("Job-B" becomes "job-b", Completed becomes "completed") and a null Version
        /// replaced by the category's schema version.
        /// </summary>
        public class ScanDetail
        {
            public string Version { get; set; }
            public string JobId { get; set; }
            public ScanOutcome Outcome { get; set; }
        }

        /// <summary>
        /// Lets each test pick the stack; every custom feature reports off.
        /// </summary>
        private class DevSettings : IDeveloperSettings
        {
            public stackTypes StackSetting { get; set; }
            public bool IsCustomFeatureEnabled(string feature) { return false; }
        }

        private class SystemInfo : ISystemInfo
        {
            public string Region;
            public HP_Platform GetPlatform() { return HP_Platform.HP_PLATFORM_SMART; }
            public string GetAppName() { return "HP Easy Start"; }
            public string GetCurrentRegion() { return Region; }
        }

        /// <summary>
        /// The assertions made right after each publish expect this list to be filled already; only
        /// publications carrying this instance's publisher id are added.
        /// </summary>
        private static List<EventData> Received(DataCollection dc)
        {
            var received = new List<EventData>();
            Subscriber.Create().Subscribe(JarvisDataCollectionEventName.CdmEvent, dc.Publisher.id, info => received.Add(info.eventData));
            return received;
        }

        /// <summary>
        /// Optional dc lets a test start a particular instance, such as DataCollector.Instance or
        /// one already registered as configuration provider; the subscription is made after
        /// Initialize and uses the initialized publisher id.
        /// </summary>
        private static DataCollection Started(out List<EventData> received, DataCollection dc = null)
        {
            dc = dc ?? new DataCollection();
            dc.Initialize(AppId, "ingress-id", "valve-id", "desktop", "app", null, "EasyStart", LogHelperSingleton.Instance);
            received = Received(dc);
            return dc;
        }

        private static IDictionary<object, object> Event(EventData data, int index = 0)
        {
            // Each publication carries a list of events, and index picks one of them, e.g. the
            // second detail of a batch.
            return ((IEnumerable<Dictionary<object, object>>)data["events"]).ElementAt(index);
        }

        private static IDictionary<object, object> Detail(EventData data, int index = 0)
        {
            return (IDictionary<object, object>)Event(data, index)["eventDetail"];
        }

        private static object Meta(EventData data, string key)
        {
            // Throws KeyNotFoundException if the metadata lacks the key, so a value published as
            // null must still be present as a key.
            return ((Dictionary<string, object>)data["valveControllerMetadata"])[key];
        }

        // What the value store holds under a key (taken out), or null.
        private static string Held(object key)
        {
            // Remove with one key gives one result (Single throws otherwise) and clears the key,
            // so a later Held on the same key returns null unless something wrote it again; a
            // failed result maps to null.
            var result = ValueStore.Shared.Remove(new List<object> { key }).Single();
            return result.IsSuccess ? result.GetSuccessValue() : null;
        }

        // Init keeps its first singleton for the process: each case starts a new one.
        private static void ResetConventions()
        {
            // Sets the static Singleton property to null so that the next Init builds from new
            // settings rather than keeping the previous stack and region.
            typeof(CommonConventionsPerServer).GetProperty("Singleton").SetValue(null, null);
        }

        private static CommonConventionsPerServer Conventions(string region, stackTypes stack)
        {
            ResetConventions();
            CommonConventionsPerServer.Init(new DevSettings { StackSetting = stack }, new SystemInfo { Region = region });
            // Computes the per-server values from the chosen stack and region; the addresses read
            // afterwards depend on this call.
            CommonConventionsPerServer.Singleton.UpdatePerServer();
            return CommonConventionsPerServer.Singleton;
        }

        [Fact]
        public void InitializeStoresTheAppInstanceIdAndRefusesAnAllZeroId()
        {
            DataCollection dc = Started(out _);
            Assert.True(dc.Initialized());
            Assert.Equal(AppId, Held(ReservedValueStoreKey.AppInstanceId));

            var refused = new DataCollection();
            refused.Initialize(Guid.Empty.ToString(), "ingress-id", "valve-id", "desktop", "app", null, "EasyStart", LogHelperSingleton.Instance);
            Assert.False(refused.Initialized());
            Assert.Null(Held(ReservedValueStoreKey.AppInstanceId));
        }

        [Fact]
        public void ClickEventActionPublishesTheMappedSimpleUiEvent()
        {
            DataCollection dc = Started(out List<EventData> received);
            dc.ClickEventAction(ClickEvent.ScanTile);
            dc.ClickEventAction(ClickEvent.CompleteSetup, CardType.Paas,
                new PaaSObject { Stage = PaaSObjectStage.Shipped, Uuid = "uuid-1", Product_number = "P1", Shipping_date = "2024-05-02" });
            dc.ClickEventAction(ClickEvent.ODErrorScreen, CardType.Unknown,
                JObject.Parse("{\"reason\":\"E42\",\"appSessionId\":\"session-7\",\"fwVersion\":\"1.2\"}"));
            dc.ClickEventAction(ClickEvent.PaasCard, CardType.Paas);
            dc.ClickEventAction(ClickEvent.PaasCard);

            // One publication per click, including the clicks without card type or payload.
            Assert.Equal(5, received.Count);
            Assert.Equal("simpleUi", Event(received[0])["eventCategory"]);
            Assert.Equal(AppId, Meta(received[0], "appInstanceId"));
            IDictionary<object, object> scan = Detail(received[0]);
            Assert.Equal(new object[] { "ControlTileClicked", "Home", "Scan-v01", "ScanTile" },
                new[] { scan["action"], scan["screenName"], scan["activity"], scan["controlName"] });

            IDictionary<object, object> paas = Detail(received[1]);
            Assert.Equal("OrderArrived", paas["screenMode"]);
            Assert.Equal("CompleteSetup", paas["controlName"]);
            Assert.Equal("associatedDeviceUuid=uuid-1&associatedDeviceProductNumber=P1&orderShippedDate=2024-05-02", paas["actionAuxParams"]);

            Assert.Equal("GenericError", Detail(received[2])["screenName"]);
            Assert.Equal("errorCode=E42&fwVersion=1.2", Detail(received[2])["actionAuxParams"]);
            Assert.Equal("session-7", Held(ReservedValueStoreKey.UcdeCorrelationId));

            // A click's card type is for that click only: the next one has the map's own screen mode.
            Assert.Equal("Paas", Detail(received[3])["screenMode"]);
            Assert.Equal("OrderPlaced", Detail(received[4])["screenMode"]);
        }

        [Fact]
        public void TrackForDataCollectionPublishesTheLabelsClickThroughTheDataCollector()
        {
            // DataCollector.Instance is the initialized and subscribed instance; the uninitialized
            // page object's tracking calls publish through it.
            Started(out List<EventData> received, DataCollector.Instance);
            var page = new DataCollection();
            page.TrackForDataCollection("/DevicePicker/DeviceSelectionAndDiscovery");
            // An unmapped label publishes nothing, which is why exactly one event arrives.
            page.TrackForDataCollection("/Unmapped/Label");

            Assert.Equal("AddPrinter", Detail(received.Single())["controlName"]);
        }

        [Fact]
        public void SimpleUiEventsArePublishedSingleAndBatched()
        {
            DataCollection dc = Started(out List<EventData> received);
            // Consent is published as a button click on the welcome screen's privacy activity,
            // with the consent value as the control name.
            dc.SendConsentForTelemetry("AcceptAll");
            dc.AddToSimpleUiEventDataArray(SimpleUiAction.ScreenDisplayed, "DevicePicker");
            var batch = new List<Dictionary<dynamic, dynamic>>
            {
                dc.CreateSimpleUiCDMEventData(SimpleUiAction.ScreenDisplayed, "Home"),
                dc.CreateSimpleUiCDMEventData(SimpleUiAction.ControlButtonClicked, "Home", "Print-v01", "/", null, "PrintButton")
            };
            // The same batch goes out twice: once through BatchSendSimpleUiEventAction and once as
            // cached data, each as one publication holding both details.
            dc.BatchSendSimpleUiEventAction(batch);
            dc.PublishCachedCdmEventData(batch);

            Assert.Equal(4, received.Count);
            Assert.Equal(new object[] { "ControlButtonClicked", "AppWelcome", "Privacy-v01", "/", "AcceptAll" },
                new[] { "action", "screenName", "activity", "screenPath", "controlName" }.Select(k => Detail(received[0])[k]));
            Assert.Equal("DevicePicker", Detail(received[1])["screenName"]);
            // A detail created without the optional arguments holds only these three keys, in this
            // order.
            Assert.Equal(new object[] { "version", "action", "screenName" }, Detail(received[2], 0).Keys);
            Assert.Equal("PrintButton", Detail(received[2], 1)["controlName"]);
            Assert.Equal(2, ((IEnumerable<Dictionary<dynamic, dynamic>>)received[3]["events"]).Count());
        }

        [Fact]
        public void SendCDMTelemetryEventDetailsPublishesEachDetailWithItsSchemaAndVersion()
        {
            DataCollection dc = Started(out List<EventData> received);
            // A list of details becomes one publication with one event per detail, so the two
            // calls give two publications.
            dc.SendCDMTelemetryEventDetails(new List<ScanDetail> { new ScanDetail { JobId = "Job-A" }, new ScanDetail { JobId = "Job-B" } },
                CDMTelemetryEventCategory.scanAcquireTask);
            dc.SendCDMTelemetryEventDetails(new ScanDetail { JobId = "Job-C" }, CDMTelemetryEventCategory.printBasicTask);

            Assert.Equal(2, received.Count);
            // The detail type string is built from the category name and its schema version
            // number.
            Assert.Equal("com.hp.cdm.domain.telemetry.type.eventDetail.category.scanAcquireTask.version.1", Event(received[0], 1)["eventDetailType"]);
            Assert.Equal(new object[] { "1.0.0", "job-b", "completed" },
                new[] { "version", "jobId", "outcome" }.Select(k => Detail(received[0], 1)[k]));
            Assert.Equal("printBasicTask", Event(received[1])["eventCategory"]);
            // Each category has its own schema version: scanAcquireTask gives "1.0.0" and
            // printBasicTask "1.0.0-alpha.2".
            Assert.Equal("1.0.0-alpha.2", Detail(received[1])["version"]);
        }

        [Fact]
        public void ValueStoreUpdatesPutAndRemoveWhenAValueIsEmpty()
        {
            var dc = new DataCollection();
            // The entitlement is stored lower-cased, "Trial" becoming "trial".
            dc.UpdateOnEntitlementChange("Trial");
            dc.UpdateAppInstanceId(AppId);
            Assert.Equal("trial", Held(ReservedValueStoreKey.UserProgramLevel));
            Assert.Equal(AppId, Held(ReservedValueStoreKey.AppInstanceId));

            dc.UpdateOnSelectedPrinterChange("P1", "uuid-1");
            dc.UpdateOnSelectedPrinterChange("P1", "");
            Assert.Null(Held(ReservedValueStoreKey.SelectedPrinterUuid));
            Assert.Null(Held(ReservedValueStoreKey.SelectedPrinterProductnNumber));

            dc.UpdateOnSelectedPrinterChange("P1", "uuid-1");
            Assert.Equal("uuid-1", Held(ReservedValueStoreKey.SelectedPrinterUuid));
            Assert.Equal("P1", Held(ReservedValueStoreKey.SelectedPrinterProductnNumber));
        }

        [Fact]
        public void LoginPutsTheAccountAndStratusIdsInTheValveMetadata()
        {
            DataCollection dc = Started(out List<EventData> received);
            // LogonServiceActive.Instance is static; the finally block clears it so no other test
            // sees a logged-in user.
            LogonServiceActive.Instance = new LogonServiceActive();
            try
            {
                LogonServiceActive.Instance.SetUser("account-1", new Dictionary<string, string> { { "stratus_id", "stratus-1" } });
                // Each consent event carries the ids of the user logged in at that moment:
                // account-1 and stratus-1 first, nulls after logout, then account-2 and stratus-2.
                dc.SetupLoginHandler();
                dc.SendConsentForTelemetry("AcceptAll");
                LogonServiceActive.Instance.SetUser(null);
                dc.SendConsentForTelemetry("AcceptAll");
                LogonServiceActive.Instance.SetUser("account-2", new Dictionary<string, string> { { "stratus_id", "stratus-2" } });
                dc.SendConsentForTelemetry("AcceptAll");
            }
            finally
            {
                LogonServiceActive.Instance = null;
            }

            Assert.Equal(new object[] { "account-1", "stratus-1", null, null, "account-2", "stratus-2" },
                received.SelectMany(e => new[] { Meta(e, "accountLoginId"), Meta(e, "stratusUserId") }));
            // The service account id follows the last login.
            Assert.Equal("account-2", dc.DataCollectionServiceAccountId());
        }

        [Fact]
        public async Task DataValveFiltersTheTreesTheCallerGives()
        {
            DataCollection dc = Started(out _);
            var cdm = new Dictionary<string, string> { { "/cdm/system/v1/identity", "{\"serialNumber\":\"CN123\"}" } };
            var ledm = new Dictionary<string, string> { { "/DevMgmt/ProductConfigDyn.xml", "<ProductConfigDyn/>" } };

            // With no filters fetched, CDM and LEDM trees pass through unchanged.
            Assert.Equal(cdm, await dc.FilterCDMTrees(cdm, "device-1"));
            Assert.Equal(ledm, await dc.FilterLEDMTrees(ledm, "device-1"));
            // A single tree goes in by path and body and comes back as a one-entry dictionary
            // keyed by that path.
            Assert.Equal(cdm, await dc.FilterPrinterTreeAsync("/cdm/system/v1/identity", "GET", "{\"serialNumber\":\"CN123\"}", "application/json",
                "HP Printer", "P1", null, "1.0", null, null));
            // An empty tree path gives null instead of a dictionary.
            Assert.Null(await dc.FilterPrinterTreeAsync("", "GET", "{}", "application/json", null, null, null, null, null, null));

            // Two trees the valve refuses: one error entry beside the tree it passes.
            var refused = new Dictionary<string, string> { { "/cdm/a", "{}" }, { "/cdm/b", "<b/>" }, { "/cdm/c", "<c/>" } };
            // /cdm/b and /cdm/c are refused and reported under one ErrorDataValve key rather than
            // one per tree, so the result has two keys.
            Assert.Equal(new[] { "/cdm/a", "ErrorDataValve" }, (await dc.FilterCDMTrees(refused, "device-1")).Keys);
        }

        [Fact]
        public async Task FiltersAreFetchedForARegisteredPrinterOnly()
        {
            DataCollection dc = Started(out _);
            var device = new DeviceDataContract { Uuid = "uuid-" + Guid.NewGuid(), CountryAndRegionName = "US", ProductNumber = "P1", FirmwareVersion = "1.0" };
            // The non-null sentinel shows that the callback runs with null when no filters exist.
            string json = "unset";

            // Before GenerateFilters the device has no filters, so the fetch returns false.
            Assert.False(await dc.FetchFilters(device, j => json = j, r => { }));
            Assert.Null(json);
            Assert.True(await dc.GenerateFilters(device, null, r => { }));
            Assert.True(await dc.FetchFilters(device, j => json = j, r => { }));
            Assert.Equal("P1", (string)JObject.Parse(json)["ProductNumber"]);
            // A null device cannot be registered, so generating filters for it returns false.
            Assert.False(await dc.GenerateFilters(null, null, r => { }));
        }

        [Fact]
        public async Task PrebuiltNotificationsArePublishedOnlyWhenAnEventHasAFilter()
        {
            DataCollection dc = Started(out List<EventData> received);
            var unfiltered = new EventNotification { SubscriptionId = "sub-0", Events = new List<Event> { new Event { EventCategory = "simpleUi", SequenceNumber = 1 } } };
            // Only this event has a Filter, and only notifications holding such an event are
            // published.
            var filtered = new EventNotification { SubscriptionId = "sub-1", Events = new List<Event> { new Event { EventCategory = "simpleUi", SequenceNumber = 2, Filter = new { treeGun = "t" } } } };

            // A list with no filtered event publishes nothing and returns false.
            Assert.False(await dc.PublishPrebuiltCdmNotifications(null, new List<EventNotification> { unfiltered }));
            Assert.True(await dc.PublishPrebuiltCdmNotifications(null, new List<EventNotification> { filtered, unfiltered }));

            // The tracking id joins "ev_", the subscription id and "_1"; only the filtered
            // notification is published from the mixed list.
            Assert.Equal("ev_sub-1_1", received.Single()["trackingIdentifier"]);
            // Each notification is carried as a JSON string with its property names kept.
            Assert.Contains("\"SubscriptionId\":\"sub-1\"", ((IEnumerable<string>)received.Single()["notifications"]).Single());

            // Without a logger.
            var quiet = new DataCollection();
            // A null logger must not stop publishing.
            quiet.Initialize(AppId, "ingress-id", "valve-id", "desktop", "app", null, "EasyStart", null);
            List<EventData> quietReceived = Received(quiet);
            Assert.True(await quiet.PublishPrebuiltCdmNotifications(null, new List<EventNotification> { filtered }));
            Assert.Single(quietReceived);
        }

        [Fact]
        public void DataCollectionServiceConfigurationIsBuiltOnceTheClientIdsAreKnown()
        {
            var dc = new DataCollection();
            IDataCollectionServiceConfigurationProvider provider = DataCollectionService.Shared.ConfigurationProvider;
            // Constructing a DataCollection makes it the shared service's configuration provider,
            // and its configuration stays null until Initialize gives the client ids.
            Assert.Same(dc, provider);
            Assert.Null(provider.DataCollectionServiceConfiguration);

            Started(out _, dc);
            Assert.Equal("ingress-id", provider.DataCollectionServiceConfiguration.dataIngress.clientId);
            // No user is logged in, so the account id is null.
            Assert.Null(provider.DataCollectionServiceAccountId());
        }

        [Fact]
        public void CommonConventionsPerServerGivesTheAddressesOfEachStackAndRegion()
        {
            ResetConventions();
            Assert.Throws<NullReferenceException>(() => CommonConventionsPerServer.Init(null, new SystemInfo()));
            // Registers the client identity under the key for the platform that SystemInfo
            // reports, so MOSAIC_CLIENT_ID can resolve.
            CommonConventions.Identities["MOSAIC_CLIENT_ID.HP_PLATFORM_SMART"] = "mosaic-windows";

            // The default stack in the US region resolves to pie, which is not production.
            CommonConventionsPerServer pie = Conventions("US", stackTypes.eStackOverrideDefault);
            Assert.Equal(stackTypes.eStackOverridePie, pie.UseServer);
            Assert.False(pie.InProduction);
            // AppName is the system app name with its spaces dropped.
            Assert.Equal("HPEasyStart", pie.AppName);
            Assert.Equal("mosaic-windows", pie.MOSAIC_CLIENT_ID);
            Assert.Equal("https://www.printhub-pie.example/", pie.HPC3_BASE_URI);
            Assert.Equal("https://pie-us1.api.cloudsvc.example", pie.STRATUS_API_URL(stackTypes.eStackOverrideDefault));

            CommonConventionsPerServer stage = Conventions("US", stackTypes.eStackOverrideStage);
            Assert.Equal("https://api.printhub-stage.example/api/1/integrate", stage.HELP_CENTER_INTEGRATE_URL);
            Assert.Equal("https://devices.stage-us1.api.cloudsvc.example", stage.STRATUS_DEVICE_API_URL(stackTypes.eStackOverrideDefault));

            CommonConventionsPerServer production = Conventions("US", stackTypes.eStackOverrideProduction);
            Assert.True(production.InProduction);
            Assert.Equal("https://www.printhub.example/", production.HPC3_BASE_URI);
            Assert.Equal("https://oss.connectedsvc.example/oss/", production.OWS_ROOT);
            // The production atlas address takes the logged-in user's AccessUrl host, drops its
            // path and appends "/atlas/v1".
            LogonServiceActive.Instance = new LogonServiceActive { AccessUrl = "https://eu1.api.cloudsvc.example/path" };
            try
            {
                Assert.Equal("https://eu1.api.cloudsvc.example/atlas/v1", production.STRATUS_ATLAS_API_URL(stackTypes.eStackOverrideDefault));
            }
            finally
            {
                LogonServiceActive.Instance = null;
            }

            // The CN region switches production to its own hosts, and the activation address is
            // built on that base.
            CommonConventionsPerServer china = Conventions("CN", stackTypes.eStackOverrideProduction);
            Assert.Equal("https://www.printhub-cn.example/", china.HPC3_BASE_URI);
            Assert.Equal("https://www.printhub-cn.example/activate", china.AC_URL_ACTIVATE);
        }

        [Fact]
        public void LandingPageStateRoundTrips()
        {
            CommonConventionsPerServer conventions = Conventions("US", stackTypes.eStackOverrideProduction);
            // The state carries the given parameters plus the app name and an 8-character "state"
            // value, and extraction returns them all.
            string state = conventions.GenerateLandingPageState(new Dictionary<string, string> { { "flow", "signIn" } });
            Dictionary<string, object> extracted = CommonConventionsPerServer.ExtractParamsFromLandingPageState(state);

            Assert.Equal("signIn", extracted["flow"]);
            Assert.Equal("HP Easy Start", extracted["appName"]);
            Assert.Equal(8, ((string)extracted["state"]).Length);
            // A string that is not a generated state gives null rather than throwing.
            Assert.Null(CommonConventionsPerServer.ExtractParamsFromLandingPageState("not-a-state"));
        }
    }
}
