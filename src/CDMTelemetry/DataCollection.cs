/*
 * Turns app UI actions, telemetry objects and printer data into telemetry event envelopes for an
 * event publisher, and passes printer trees through a shared data collection service for
 * filtering. Initialize must run first: it stores the client ids, picks the service stack, writes
 * the app instance id to the value store and builds the valve controller metadata that every
 * published envelope carries under "valveControllerMetadata". Login changes and value-store
 * updates keep that metadata and the stored keys current. Click events and analytics labels are
 * looked up in fixed tables and sent as simpleUi events, while other categories are built by
 * reflection over caller objects, each stamped with a schema and version from two paired tables.
 * The filter and registration methods call the shared service with callbacks and return what those
 * callbacks have set.
 */
using HP.Jarvis.DataCollection;
using HP.Jarvis.DeviceSvcs;
using HP.Jarvis.DeviceSvcs.CdmBaseTypes;
using HP.Jarvis.DeviceSvcs.HpConnected;
using HP.Jarvis.EventService;
using HP.Jarvis.Http;
using HP.Jarvis.Logger;
using HP.Jarvis.ValueStore;
using HP.Jarvis.DevSettings;
using HP.Jarvis.Auth;
using HP.Jarvis.Storage;
using Nito.AsyncEx;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;


namespace CDMTelemetry
{
    public class DataCollection : IDataCollectionServiceConfigurationProvider, IDeviceDataValveClient
    {
        private Configuration _configuration;
        private IDeveloperSettings _developerSettings;
        private ILogHelper _logHelper;
        private string _appId;
        private string _ingressClientId;
        private string _valveClientId;
        private string _assetUnit;
        private string _assetType;
        private Configuration.Stack _stack;
        /// <summary>
        /// Rebuilt by Initialize, SetupLoginHandler and LoginChangedHandler; whatever it holds at
        /// publish time is serialized with ToDictionary into each envelope, and it is also the
        /// default metadata for the filter calls. It stays null until one of those three builds it,
        /// so envelopes sent earlier carry a null metadata entry.
        /// </summary>
        private DataCollectionService.ValveControllerMetaData _valveControllerMetaData;
        private ValueStoreService _valueStoreService;
        private ValueStore _valueStore = null;

        private string _acctIdDefault = null;
        private string _acctId = null;
        /// <summary>
        /// Becomes true only in Initialize, and only when the app id is non-blank and not the
        /// all-zero GUID string; nothing in this class sets it back to false.
        /// </summary>
        private bool _initialized = false;

        private string _stratusId;

        string _postcard = null;

        string _entityConfig = null;

        /// <summary>
        /// Static, so every instance of this class shares one lock; it serializes overlapping
        /// LoginChangedHandler runs so account and stratus id updates apply one at a time.
        /// </summary>
        private static readonly AsyncLock _loginLock = new AsyncLock();

        #region Properties
        /// <summary>
        /// AlpacaId and AppId read and write the same _appId field, so setting either one changes
        /// the value the other returns.
        /// </summary>
        public string AlpacaId { get { return _appId; } set { _appId = value; } }
        public string CurrentScreen { get { return _currentScreen; } set { _currentScreen = value; } }
        public string CurrentFlow { get { return _currentFlow; } set { _currentFlow = value; } }
        public string AppId { get { return _appId; } set { _appId = value; } }
        public string DataIngressClientId { get { return _ingressClientId; } set { _ingressClientId = value; } }
        public string ValveClientId { get { return _valveClientId; } set { _valveClientId = value; } }

        public string LastError()
        {
            return _lastError;
        }

        public bool Initialized()
        {
            return this._initialized;
        }

        public HP.Jarvis.EventService.Publisher Publisher { get; private set; }
        public IDeveloperSettings DeveloperSettings
        {
            get { return _developerSettings; }
            set
            {
                _developerSettings = value;
            }
        }

        public IDeviceManager DeviceManager { get; set; }
        public IAppSettings AppSettings { get; set; }

        public string VersionString { get; set; }

        /// <summary>
        /// Counts the cached app launch events; PublishAppLaunchEventData and
        /// ClearAppLaunchEventData both test it first, so an empty cache publishes nothing.
        /// </summary>
        public int AppLaunchEventDataCount
        {
            get
            {
                return _appLaunchEventData.Count();
            }
        }

        /// <summary>
        /// Fixed description of each known click or display event: action name, screen name,
        /// activity, screen path, screen mode, control name and control detail. The action strings
        /// come from interpolating SimpleUiAction values, so they hold enum names that
        /// Enum.TryParse in ClickEventAction can turn back into the enum. ClickEventAction reads an
        /// entry from here and sets ScreenMode, ControlName and ControlDetail on it before sending.
        /// </summary>
        private readonly Dictionary<ClickEvent, DataCollectionService.SimpleUiEvent> _clickEventDataMap = new Dictionary<ClickEvent, DataCollectionService.SimpleUiEvent>()
        {
            { ClickEvent.AddPrinter , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlButtonClicked}", "Home", "AddPrinter-v01", "/", null, "AddPrinter", null, null) },
            { ClickEvent.InstantInkTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "InstantInk-v01", "/", null, "InstantInkTile", null, null) },
            { ClickEvent.SuppliesTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "GetSupplies-v01", "/", null, "GetSuppliesTile", null, null) },
            { ClickEvent.PrintablesTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "Printables-v01", "/", null, "PrintablesTile", null, null) },
            { ClickEvent.ShortcutsTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "Shortcuts-v01", "/", null, "ShortcutsTile", null, null) },
            { ClickEvent.SoftFaxTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "MobileFax-v01", "/", null, "MobileFaxTile", null, null) },
            { ClickEvent.PrintPhotosTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "Print-v01", "/", null, "PrintPhotosTile", null, null) },
            { ClickEvent.PrintDocumentsTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "Print-v01", "/", null, "PrintDocumentsTile", null, null) },
            { ClickEvent.ScanTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "Scan-v01", "/", null, "ScanTile", null, null) },
            { ClickEvent.HelpTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "HelpCenter-v01", "/", null, "HelpAndSupportTile", null, null) },
            { ClickEvent.SettingsTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "PrinterSettings-v01", "/", null, "PrinterSettingsTile", null, null) },
            { ClickEvent.SmartClickTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "Print-v01", "/", null, "PrintTile", "SmartClick", null) },
            { ClickEvent.ScanPrintButton , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Preview", "Print-v01", "/", null, "PrintButton", null, null) },
            { ClickEvent.PrintButton , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "PrintPreview", "Print-v01", "/", null, "PrintButton", null, null) },
            { ClickEvent.PaasCard , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ModuleDisplayed}", "Carousel", "PaasOrderTracking-v01", "/Home/", "OrderPlaced", null, null, null) },
            { ClickEvent.OrderDetails , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlHyperLinkClicked}", "Carousel", "PaasOrderTracking-v01", "/Home/", "", "", null, null) },
            { ClickEvent.CompleteSetup , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlHyperLinkClicked}", "Carousel", "PaasOrderTracking-v01", "/Home/", "", "", null, null) },
            { ClickEvent.FeatureUnavailable , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ModalWindowDisplayed}", "FeatureNotAvailable", "PaasOrderTracking-v01", "/Home/", "", null, null, null) },
            { ClickEvent.FeatureUnavailableOk , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlButtonClicked}", "FeatureNotAvailable", "PaasOrderTracking-v01", "/Home/", "", "Done", null, null) },
            { ClickEvent.DynamicSupplyTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "DynamicSupplies-v01", "/", "", "DynamicSuppliesTile", null, null) },
            { ClickEvent.DynamicSupplyTileDisplayed , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlDisplayed}", "Home", "DynamicSupplies-v01", "/", "", "DynamicSuppliesTile", null, null) },
            { ClickEvent.GetSupportButton , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlButtonClicked}", "Carousel", "GetSupport-v01", "/Home/", "", "", null, null) },
            { ClickEvent.GetSupportDiagnoseAndFix , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlHyperLinkClicked}", "GetSupportPage", "DiagnoseAndFix-v01", "/", "", null, null, null) },
            { ClickEvent.GetSupportMorehelp , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlHyperLinkClicked}", "GetSupportPage", "GetMoreHelpLink-v01", "/", "", "", null, null) },
            { ClickEvent.CloudScansTile , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlTileClicked}", "Home", "HpCloudScans-v01", "/", "", "", null, null) },
            { ClickEvent.ODErrorScreen , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ScreenDisplayed}", "GenericError", "HardwareSetup-v01", "/", null, null, null, null) },
            { ClickEvent.ODErrorExitSetupButton , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ControlButtonClicked}", "GenericError", "HardwareSetup-v01", "/", null, "ExitSetupButton", null, null) }
        };

        private readonly Dictionary<string, DataCollectionService.SimpleUiEvent> _screenDisplayedEventDataMap = new Dictionary<string, DataCollectionService.SimpleUiEvent>()
        {
            { "MainPage" , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ScreenDisplayed}", "Home", null, "/", null, null, null, null) },
            { "ScanResultsMain" , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ScreenDisplayed}", "Preview", "Scan-v01", "/", null, null, null, null) },
            { "FilePickerIppPreview" , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ScreenDisplayed}", "PrintPreview", "Print-v01", "/", null, null, null, null) },
            { "DevicePickerPage" , new DataCollectionService.SimpleUiEvent($"{SimpleUiAction.ScreenDisplayed}", "DevicePicker", null, "/", null, null, null, null) }
        };

        /// <summary>
        /// Schema identifier sent with each event of a category; GetTelemetrySchemas throws
        /// ArgumentException for a category missing here, so a category added to the enum needs an
        /// entry both here and in the version map below.
        /// </summary>
        private readonly Dictionary<CDMTelemetryEventCategory,string> _telemetrySchemasDataMap = new Dictionary<CDMTelemetryEventCategory,string>()
        {
            { CDMTelemetryEventCategory.simpleUi , "com.hp.cdm.domain.telemetry.type.eventDetail.category.simpleUi.version.1" },
            { CDMTelemetryEventCategory.scanAcquireTask , "com.hp.cdm.domain.telemetry.type.eventDetail.category.scanAcquireTask.version.1" },
            { CDMTelemetryEventCategory.classicLedm , "com.hp.cdm.domain.telemetry.type.eventDetail.category.classicLedm.version.1" },
            { CDMTelemetryEventCategory.printBasicTask , "com.hp.cdm.domain.telemetry.type.eventDetail.category.printBasicTask.version.1" },
            { CDMTelemetryEventCategory.imageAcquireTask , "com.hp.cdm.domain.telemetry.type.eventDetail.category.imageAcquireTask.version.1" },
            { CDMTelemetryEventCategory.printerDiscoveryList , "com.hp.cdm.domain.telemetry.type.eventDetail.category.printerDiscoveryList.version.1" },
            { CDMTelemetryEventCategory.hpcLoginSummary , "com.hp.cdm.domain.telemetry.type.eventDetail.category.hpcLoginSummary.version.1" },
            { CDMTelemetryEventCategory.printQueueInfo , "com.hp.cdm.domain.telemetry.type.eventDetail.category.printQueueInfo.version.1" },
            { CDMTelemetryEventCategory.smartTaskSummary , "com.hp.cdm.domain.telemetry.type.eventDetail.category.smartTaskSummary.version.1" },
            { CDMTelemetryEventCategory.simpleTask, "com.hp.cdm.domain.telemetry.type.eventDetail.category.simpleTask.version.1" },
            { CDMTelemetryEventCategory.deviceSetupSummary , "com.hp.cdm.domain.telemetry.type.eventDetail.category.deviceSetupSummary.version.1" }
        };

        /// <summary>
        /// Version stamped onto each caller object by SendCDMTelemetryEventDetails before it is
        /// reflected into an event, e.g. printBasicTask gives "1.0.0-alpha.2". It holds the same
        /// eleven categories as the schema map above. The simpleUi value matches the "1.5.0"
        /// written directly in CreateSimpleUiCDMEventData.
        /// </summary>
        private readonly Dictionary<CDMTelemetryEventCategory,string> _telemetrySchemasVersionMap = new Dictionary<CDMTelemetryEventCategory,string>()
        {
            { CDMTelemetryEventCategory.simpleUi , "1.5.0" },
            { CDMTelemetryEventCategory.scanAcquireTask , "1.0.0" },
            { CDMTelemetryEventCategory.classicLedm , "1.0.0" },
            { CDMTelemetryEventCategory.printBasicTask , "1.0.0-alpha.2" },
            { CDMTelemetryEventCategory.imageAcquireTask , "1.0.0-alpha.1" },
            { CDMTelemetryEventCategory.printerDiscoveryList , "1.0.0-alpha.2" },
            { CDMTelemetryEventCategory.hpcLoginSummary , "1.0.0-alpha.3" },
            { CDMTelemetryEventCategory.printQueueInfo , "1.0.0-alpha.3" },
            { CDMTelemetryEventCategory.smartTaskSummary , "1.0.0-alpha.1" },
            { CDMTelemetryEventCategory.simpleTask, "1.0.0-alpha.1" },
            { CDMTelemetryEventCategory.deviceSetupSummary , "1.0.0-alpha.2" }
        };

        /// <summary>
        /// Starts as "Unknown" rather than null, so CurrentScreen returns that text until a caller
        /// sets a screen.
        /// </summary>
        private string _currentScreen = "Unknown";
        private string _currentFlow = string.Empty;
        private string _lastError = string.Empty;

        public List<Dictionary<dynamic, dynamic>> SimpleUiEventDataArray = new List<Dictionary<dynamic, dynamic>>();

        public List<Dictionary<dynamic, dynamic>> PerformanceEventDataArray = new List<Dictionary<dynamic, dynamic>>();

        private List<Dictionary<dynamic, dynamic>> _appLaunchEventData = new List<Dictionary<dynamic, dynamic>>();

        /// <summary>
        /// Created once per instance; PublishPrebuiltCdmNotifications uses it to listen for
        /// CdmEventStatus messages from this instance's Publisher.
        /// </summary>
        private HP.Jarvis.EventService.Subscriber _subscriber = HP.Jarvis.EventService.Subscriber.Create();
        private List<string> _subscriptionIds = new List<string>();

        #endregion



        #region Initialization
        /// <summary>
        /// Assigns this instance as the configuration provider of the shared data collection
        /// service, so that service can read DataCollectionServiceConfiguration and
        /// DataCollectionServiceAccountId below. The value store field points at the shared store
        /// that the Update* methods write into.
        /// </summary>
        public DataCollection()
        {
            DataCollectionService.Shared.ConfigurationProvider = this;
            _valueStoreService = new ValueStoreService();
            _valueStore = ValueStore.Shared;
        }

        /// <summary>
        /// Must run before anything is published: it creates the publisher, stores the client ids
        /// and asset data, and picks the stack. Only a usable app id completes setup; with a blank
        /// id or the all-zero GUID string, the fields are still stored but no metadata is built,
        /// _initialized stays false, and an error is logged. The parameter logHelper is used for
        /// enter and exit logging because _logHelper is only assigned partway through.
        /// </summary>
        public void Initialize(string appId, string ingressClientId, string valveClientId, string assetUnit, string assetType, IDeveloperSettings devSettings, string appName, ILogHelper logHelper = null)
        {
            AppId = appId;
            logHelper?.LogEnter(() => $"appId: {appId}, ingressClientId: {ingressClientId}, valveClientId: {valveClientId}");

            // Keeps an existing publisher when Initialize runs again, so subscribers keyed on
            // Publisher.id keep matching.
            Publisher = Publisher ?? HP.Jarvis.EventService.Publisher.Create("FenleVia");
            _ingressClientId = ingressClientId;
            _valveClientId = valveClientId;
            _assetUnit = assetUnit;
            _assetType = assetType;
            this._developerSettings = devSettings;
            // Runs after _developerSettings is assigned because GetStack reads the custom feature
            // flags from it.
            _stack = GetStack();
            _logHelper = logHelper;

            // Compares against Guid.Empty.ToString(), i.e. the lowercase hyphenated all-zero form;
            // other spellings of an all-zero id pass this test.
            if (!string.IsNullOrWhiteSpace(appId) && appId != Guid.Empty.ToString())
            {
                _appId = appId;
                // Order matters: the app instance id is stored, the metadata is built without
                // account ids (SetupLoginHandler adds them later), the flag is set, and only then
                // are cached launch events published with that metadata and cleared.
                UpdateAppInstanceId(_appId);
                _valveControllerMetaData = new DataCollectionService.ValveControllerMetaData(_assetUnit, null, _appId, null, _assetType, null, null, null, null, null);
                _initialized = true;
                PublishAppLaunchEventData();
                ClearAppLaunchEventData();
            }
            else
            {
                _logHelper?.LogError("***AlpacaId is all zeros***", true);
            }
            logHelper?.LogExit();
        }

        public void PublishAppLaunchEventData()
        {
            if (AppLaunchEventDataCount > 0)
            {
                PublishCachedCdmEventData(_appLaunchEventData);
            }
        }

        public void ClearAppLaunchEventData()
        {
            if (AppLaunchEventDataCount > 0)
            {
                _appLaunchEventData.Clear();
            }
        }

        /// <summary>
        /// Wraps the given list in one envelope with the current metadata and publishes it as a
        /// single CdmEvent; nothing is removed from the list, so the caller clears it. With no
        /// Publisher the call does nothing, and exceptions are logged rather than thrown.
        /// </summary>
        public void PublishCachedCdmEventData(List<Dictionary<dynamic, dynamic>> eventDataArray)
        {
            _logHelper?.LogInfo(LogLevel.debug, () => $"Total events count to Publish: {eventDataArray.Count}");

            try
            {
                var eventData = new EventData();
                eventData.Add("valveControllerMetadata", _valveControllerMetaData?.ToDictionary());
                eventData.Add("events", eventDataArray);

                Publisher?.Publish(JarvisDataCollectionEventName.CdmEvent, eventData);
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                _logHelper?.LogExit();
            }
        }

        /// <summary>
        /// Seeds the account and stratus ids from the active logon service and subscribes to later
        /// login changes. If the logon service instance is still null, nothing changes and only a
        /// debug line is logged, so this must be called again once the instance exists.
        /// </summary>
        public void SetupLoginHandler()
        {
            _logHelper?.LogEnter();
            if (LogonServiceActive.Instance != null)
            {
                this._acctId = LogonServiceActive.Instance.UserId;
                this._stratusId = LogonServiceActive.Instance.GetAccessTokenClaim("stratus_id");

                // Removing the handler before adding it keeps a single subscription when this
                // method runs more than once.
                LogonServiceActive.Instance.LoginChangedMessage -= LoginChangedHandler;
                LogonServiceActive.Instance.LoginChangedMessage += LoginChangedHandler;

                // Rebuilt with the account and stratus ids in the same positions
                // LoginChangedHandler uses, so envelopes published after this carry the logged-in
                // user.
                this._valveControllerMetaData = new DataCollectionService.ValveControllerMetaData(_assetUnit, null, _appId, null, _assetType, _acctId, _stratusId, null, null, null);
            }
            else
            {
                _logHelper?.LogInfo(LogLevel.debug, $"LogonServiceActive.Instance is still null");
            }
            _logHelper?.LogExit(() => $"accountLoginId: {this._acctId}, stratusUserId: {this._stratusId}");
        }

        /// <summary>
        /// Handles login change notifications from the logon service. LOGGED_IN reads the user id
        /// and the stratus_id claim, LOGGED_OUT clears both, and any other change type leaves the
        /// stored ids and metadata untouched. The method is async void, so callers cannot await it
        /// and an exception thrown inside does not reach the event raiser.
        /// </summary>
        public async void LoginChangedHandler(object sender, LoginChangedEventArgs e)
        {
            if (LogonServiceActive.Instance == null)
            {
                return;
            }
            _logHelper?.LogEnter(()=>$"|Thr:{Environment.CurrentManagedThreadId}| type:{e?.Type}");

            // Working copies start from the stored values so that a change type other than login
            // or logout writes nothing back.
            var acctIdLocal = _acctId;
            var stratusIdLocal = _stratusId;
            var loginChanged = false;

            // Held across the read of the logon service and the metadata rebuild, so two quick
            // notifications cannot interleave and leave ids from one with metadata from the other.
            using (await _loginLock.LockAsync())
            {
                if(e.Type==LoginChangedEventArgs.LoginChangeType.LOGGED_IN)
                {
                    acctIdLocal = LogonServiceActive.Instance.UserId;
                    stratusIdLocal = LogonServiceActive.Instance.GetAccessTokenClaim("stratus_id");
                    loginChanged = true;
                }
                else if(e.Type==LoginChangedEventArgs.LoginChangeType.LOGGED_OUT)
                {
                    acctIdLocal = null;
                    stratusIdLocal = null;
                    loginChanged = true;
                }
                if (loginChanged)
                {
                    this._acctId = acctIdLocal;
                    if (stratusIdLocal != this._stratusId)
                    {
                        this._stratusId = stratusIdLocal;
                    }
                    // The metadata is always rebuilt from the fields after a login or logout, so a
                    // logout produces metadata with null account and stratus ids.
                    this._valveControllerMetaData = new DataCollectionService.ValveControllerMetaData(_assetUnit, null, _appId, null, _assetType, _acctId, _stratusId, null, null, null);
                }
            }
            _logHelper?.LogExit(() => $"|Thr:{Environment.CurrentManagedThreadId}| valveControllerMetaData: {Newtonsoft.Json.JsonConvert.SerializeObject(_valveControllerMetaData)} loginChanged:{loginChanged}");
        }

        /// <summary>
        /// Writes the program level in lowercase to the shared value store, e.g. "Plus" is stored
        /// as "plus". programLevel must not be null, since ToLowerInvariant is called on it and no
        /// exception is caught here.
        /// </summary>
        public void UpdateOnEntitlementChange(string programLevel)
        {
            _logHelper?.LogEnter(() => $"Set UserProgramLevel to ValueStore programLevel: {programLevel}");

            List<PutKeyValueOption> list = new List<PutKeyValueOption>();
            list.Add(new PutKeyValueOption(ReservedValueStoreKey.UserProgramLevel, programLevel.ToLowerInvariant()));
            _valueStore.Put(list);

            _logHelper?.LogExit();
        }

        /// <summary>
        /// Stores the app instance id under its reserved key; Initialize calls it with the
        /// validated app id before any launch events go out.
        /// </summary>
        public void UpdateAppInstanceId(string appInstanceId)
        {
            _logHelper?.LogEnter(() => $"Set AppInstanceId to ValueStore AppInstanceId: {appInstanceId}");

            List<PutKeyValueOption> list = new List<PutKeyValueOption>();
            list.Add(new PutKeyValueOption(ReservedValueStoreKey.AppInstanceId, appInstanceId));
            _valueStore.Put(list);

            _logHelper?.LogExit();
        }

        /// <summary>
        /// Stores the correlation id under its reserved key; ClickEventAction calls it with the
        /// appSessionId found in an error-screen payload.
        /// </summary>
        public void UpdateUcdeCorrelationId(string ucdeCorrelationId)
        {
            _logHelper?.LogEnter(() => $"Set ValueStore UcdeCorrelationId to: {ucdeCorrelationId}");

            List<PutKeyValueOption> list = new List<PutKeyValueOption>();
            list.Add(new PutKeyValueOption(ReservedValueStoreKey.UcdeCorrelationId, ucdeCorrelationId));
            _valueStore.Put(list);

            _logHelper?.LogExit();
        }

        /// <summary>
        /// Both values must be present to record a selected printer; if either is null or empty,
        /// both reserved keys are removed instead, so a half-filled selection is never stored.
        /// Exceptions from the store are logged and swallowed.
        /// </summary>
        public void UpdateOnSelectedPrinterChange(string productNumber = null, string uuid = null)
        {
            _logHelper?.LogEnter(() => $"Set selected uuid and modelnumber to ValueStore uuid: {uuid} modelNumber:{productNumber}");

            try
            {
                if(!string.IsNullOrEmpty(productNumber) && !string.IsNullOrEmpty(uuid))
                {
                    List<PutKeyValueOption> list = new List<PutKeyValueOption>();
                    list.Add(new PutKeyValueOption(ReservedValueStoreKey.SelectedPrinterUuid, uuid));
                    list.Add(new PutKeyValueOption(ReservedValueStoreKey.SelectedPrinterProductnNumber, productNumber));
                    _valueStore.Put(list);
                    _logHelper?.LogInfo(LogLevel.debug, "data added to valueStore");
                }
                else
                {
                    // Each removal returns results; successes are mapped to their values and
                    // failures to null, and only the counts appear in the verbose log.
                    var resultsUuid = _valueStore.Remove(new List<object>() { ReservedValueStoreKey.SelectedPrinterUuid });
                    var resultUuid = resultsUuid.Select(x => x.IsSuccess ? x.GetSuccessValue() : null);
                    var resultsModelNumber = _valueStore.Remove(new List<object>() { ReservedValueStoreKey.SelectedPrinterProductnNumber });
                    var resultModelNumber = resultsModelNumber.Select(x => x.IsSuccess ? x.GetSuccessValue() : null);
                    _logHelper?.LogInfo(LogLevel.verbose, () => $"ValueStore removed printer selected. uuid removed:{resultUuid?.Count()} productnumber removed:{resultModelNumber?.Count()}");
                }
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            _logHelper?.LogExit();
        }

        #endregion


        #region ClickEvents
        /// <summary>
        /// Looks up the click event's fixed description, adjusts screen mode, control name, control
        /// detail and aux parameters from the card type and optional argument, and publishes one
        /// simpleUi event. Click events with no table entry publish nothing. The optional argument
        /// is read as a PaaS order, an error-screen JSON object or a control-detail string
        /// depending on its type and the event.
        /// </summary>
        public void ClickEventAction(ClickEvent clickEvent, CardType cardType = CardType.Unknown, object optionalArg = null)
        {
            _logHelper?.LogEnter(() => $"ClickEvent: {clickEvent}, cardType: {cardType} optArg: {( optionalArg != null ? "not null" : "null" )}");

            try
            {
                if (_clickEventDataMap.ContainsKey(clickEvent))
                {
                    string actionAuxParameters = "";
                    var uiInfo = _clickEventDataMap[clickEvent];
                    // A Paas card sets screen mode to "Paas"; a PaaS order argument below
                    // overwrites it with a stage-based mode.
                    if(cardType == CardType.Paas)
                    {
                        uiInfo.ScreenMode = cardType.ToString();
                    }

                    // The type test also excludes null, so an order always reaches the inner block
                    // here.
                    if (optionalArg is HP.Jarvis.SwaggerSvcs.Portal.PaaSObject)
                    {
                        var paasOrder = optionalArg as HP.Jarvis.SwaggerSvcs.Portal.PaaSObject;
                        if (paasOrder != null)
                        {
                            // Processed maps to "OrderPlaced" and Shipped to "OrderArrived"; any
                            // other stage becomes "Order" plus the stage name, e.g. a stage named
                            // Delivered gives "OrderDelivered".
                            if (paasOrder.Stage == HP.Jarvis.SwaggerSvcs.Portal.PaaSObjectStage.Processed)
                            {
                                uiInfo.ScreenMode = "OrderPlaced";
                            }
                            else if (paasOrder.Stage == HP.Jarvis.SwaggerSvcs.Portal.PaaSObjectStage.Shipped)
                            {
                                uiInfo.ScreenMode = "OrderArrived";
                            }
                            else
                            {
                                uiInfo.ScreenMode = $"Order{paasOrder.Stage.ToString()}";
                            }

                            if (clickEvent == ClickEvent.CompleteSetup)
                            {
                                // Only handle complete setup at the block stage - Shipped
                                if (paasOrder.Stage == HP.Jarvis.SwaggerSvcs.Portal.PaaSObjectStage.Shipped)
                                {
                                    uiInfo.ControlName = "CompleteSetup";
                                }
                                else
                                {
                                    _logHelper?.LogError(() => $"Invalid Stage: {paasOrder.Stage} for clickEvent: {clickEvent}");
                                }
                            }
                            else if (clickEvent == ClickEvent.OrderDetails)
                            {
                                foreach(var linkName in paasOrder.Link_names)
                                {
                                }
                            }

                            // Evaluate actionAuxParameters
                            actionAuxParameters = "";

                            // Builds a query-string style list, adding "&" only once something
                            // precedes it. Example: uuid "u1", product number "p1", no purchase
                            // date and shipping date "d2" give
                            // "associatedDeviceUuid=u1&associatedDeviceProductNumber=p1&orderShippedDate=d2".
                            if (!string.IsNullOrEmpty(paasOrder.Uuid))
                            {
                                actionAuxParameters += "associatedDeviceUuid=" + paasOrder.Uuid;
                            }

                            if (!string.IsNullOrEmpty(paasOrder.Product_number))
                            {
                                actionAuxParameters += (string.IsNullOrEmpty(actionAuxParameters) ? "associatedDeviceProductNumber=" + paasOrder.Product_number : "&associatedDeviceProductNumber=" + paasOrder.Product_number);
                            }

                            if (!string.IsNullOrEmpty(paasOrder.Date_of_purchase))
                            {
                                actionAuxParameters += (string.IsNullOrEmpty(actionAuxParameters) ? "orderPlacedDate=" + paasOrder.Date_of_purchase : "&orderPlacedDate=" + paasOrder.Date_of_purchase);
                            }

                            if (!string.IsNullOrEmpty(paasOrder.Shipping_date))
                            {
                                actionAuxParameters += (string.IsNullOrEmpty(actionAuxParameters) ? "orderShippedDate=" + paasOrder.Shipping_date : "&orderShippedDate=" + paasOrder.Shipping_date);
                            }
                        }
                        else
                        {
                            if(!string.IsNullOrEmpty(uiInfo.Activity) && uiInfo.Activity.Contains("PaasOrderTracking"))
                            {
                                _logHelper?.LogError(() => $"A PaaS order was not provided for for clickEvent: {clickEvent}");
                            }
                        }
                    }
                    else if (clickEvent == ClickEvent.ODErrorScreen || clickEvent == ClickEvent.ODErrorExitSetupButton)
                    {
                        if (optionalArg != null)
                        {
                            // Only a JSON object is read; any other argument type for these error
                            // events leaves the aux parameters empty and the correlation id
                            // untouched.
                            if (optionalArg is Newtonsoft.Json.Linq.JObject)
                            {
                                var configJObject = optionalArg as Newtonsoft.Json.Linq.JObject;
                                string reasonData = null;
                                string appSessionId = null;
                                string fwVersion = null;
                                if (configJObject != null)
                                {
                                    if (configJObject.HasValues)
                                    {
                                        // Reads only the "reason", "appSessionId" and "fwVersion"
                                        // keys and ignores all others; a repeated key keeps the
                                        // last value seen.
                                        foreach (KeyValuePair<string, Newtonsoft.Json.Linq.JToken> pair in configJObject)
                                        {
                                            if (pair.Key == "reason")
                                            {
                                                reasonData = pair.Value.ToString();
                                            }
                                            else if (pair.Key == "appSessionId")
                                            {
                                                appSessionId = pair.Value.ToString();
                                            }
                                            else if (pair.Key == "fwVersion")
                                            {
                                                fwVersion = pair.Value.ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _logHelper?.LogInfo(LogLevel.verbose, "no data");
                                    }
                                    // Aux parameters are written only when a reason is present; a
                                    // missing fwVersion then yields an empty value, e.g. reason
                                    // "E42" alone gives "errorCode=E42&fwVersion=".
                                    if (!string.IsNullOrWhiteSpace(reasonData))
                                    {
                                        actionAuxParameters = $"errorCode={reasonData}&fwVersion={fwVersion}";
                                    }

                                    // call update CorrelationId
                                    if (!string.IsNullOrWhiteSpace(appSessionId))
                                    {
                                        // The app session id becomes the correlation id in the
                                        // value store before the event is published.
                                        UpdateUcdeCorrelationId(appSessionId);
                                    }
                                    else
                                    {
                                        _logHelper?.LogInfo(LogLevel.verbose, "no appSessionId");
                                    }
                                }
                            }
                        }
                    }
                    // Handle DynamicSupply Tile Data
                    if (clickEvent == ClickEvent.DynamicSupplyTile || clickEvent == ClickEvent.DynamicSupplyTileDisplayed)
                    {
                        if (optionalArg != null)
                        {
                            // The argument is taken only as a string; any other type sets the
                            // control detail to null, which CreateSimpleUiCDMEventData then leaves
                            // out.
                            uiInfo.ControlDetail = optionalArg as string;
                        }
                    }

                    SimpleUiAction uiAction;
                    // Action strings in the table are enum names, so parsing normally succeeds; on
                    // failure uiAction keeps its default enum value and the event is still built
                    // and published.
                    if (!Enum.TryParse(uiInfo.Action, out uiAction))
                    {
                        _logHelper?.LogError(()=>"Failed to parse " + uiInfo.Action);
                    }

                    var eventData = new EventData();

                    eventData.Add("valveControllerMetadata", _valveControllerMetaData?.ToDictionary());
                    // Each click produces a one-element events array in its own envelope, with the
                    // metadata captured at this moment.
                    eventData.Add("events", new Dictionary<dynamic, dynamic>[]{ CreateSimpleUiCDMEventData( uiAction , uiInfo.ScreenName, uiInfo.Activity, uiInfo.ScreenPath, uiInfo.ScreenMode, uiInfo.ControlName, uiInfo.ControlDetail, actionAuxParameters) });

                    _logHelper?.LogInfo(LogLevel.debug, () => $"SendUiEvent action:{uiInfo.Action}, screen:{uiInfo.ScreenName}, activity:{uiInfo.Activity}, " +
                        $"Path:{uiInfo.ScreenPath}, mode:{uiInfo.ScreenMode}, control:{uiInfo.ControlName}, detail:{uiInfo.ControlDetail}, actionAuxParameters: {actionAuxParameters} ");

                    Publisher?.Publish(JarvisDataCollectionEventName.CdmEvent, eventData);
                }
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                _logHelper?.LogExit();
            }
        }

        #endregion

        #region CDM methods

        /// <summary>
        /// Builds one simpleUi event: version, action and screen name are always present, and each
        /// optional field is added only when non-null and non-empty. The field set is wrapped as a
        /// DataValveCDMEvent with category "simpleUi" and its schema string, and returned as event
        /// data.
        /// </summary>
        public Dictionary<dynamic, dynamic> CreateSimpleUiCDMEventData(
            SimpleUiAction action, string screenName, string activity = null, string screenPath = null, string screenMode = null, string controlName = null, 
            string controlDetail = null, string actionAuxParameters = null)
        {
            // version field is mandatory Ref: CDM User Guide
            var eventObjects = new Dictionary<dynamic, dynamic>()
            {
                { "version", "1.5.0" },
                { "action", action.ToString() },
                { "screenName", screenName }
            };

            // Example: activity "Scan-v01", screen path "/" and an empty screen mode give an event
            // with activity and screenPath keys but no screenMode key.
            if (!string.IsNullOrEmpty(activity))
            {
                eventObjects.Add("activity", activity);
            }
            if (!string.IsNullOrEmpty(screenPath))
            {
                eventObjects.Add("screenPath", screenPath);
            }
            if (!string.IsNullOrEmpty(screenMode))
            {
                eventObjects.Add("screenMode", screenMode);
            }
            if (!string.IsNullOrEmpty(controlName))
            {
                eventObjects.Add("controlName", controlName);
            }
            if (!string.IsNullOrEmpty(controlDetail))
            {
                eventObjects.Add("controlDetail", controlDetail);
            }
            if (!string.IsNullOrEmpty(actionAuxParameters))
            {
                eventObjects.Add("actionAuxParams", actionAuxParameters);
            }

            return (new DataCollectionService.DataValveCDMEvent(eventObjects, CDMTelemetryEventCategory.simpleUi.ToString(), GetTelemetrySchemas(CDMTelemetryEventCategory.simpleUi)).ToEventData());
        }

        /// <summary>
        /// Sends the event at once through SendSimpleUiEventAction with the same field values.
        /// </summary>
        public void AddToSimpleUiEventDataArray(
            SimpleUiAction action, string screenName, string activity = null, string screenPath = "/", string screenMode = null, string controlName = null, 
            string controlDetail = null, string actionAuxParameters = null, bool performanceTracking = true, bool addAndSend = false
            )
        {
            SendSimpleUiEventAction(action, screenName, activity, screenPath, screenMode, controlName, controlDetail, actionAuxParameters);
        }

        /// <summary>
        /// Publishes the whole list as one envelope with the current metadata, the same shape
        /// PublishCachedCdmEventData uses; exceptions are logged, not thrown.
        /// </summary>
        public void BatchSendSimpleUiEventAction(List<Dictionary<dynamic, dynamic>> eventDataArray)
        {
            _logHelper?.LogInfo(LogLevel.debug, () => $"Total events count to Publish: {eventDataArray.Count}");

            try
            {
                var eventData = new EventData();
                eventData.Add("valveControllerMetadata", _valveControllerMetaData?.ToDictionary());
                eventData.Add("events", eventDataArray);

                Publisher?.Publish(JarvisDataCollectionEventName.CdmEvent, eventData);
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                _logHelper?.LogExit();
            }
        }

        /// <summary>
        /// Maps an analytics label to a click event and, when it is known, sends it through
        /// DataCollector.Instance rather than through this object. Blank labels do nothing, and an
        /// unknown label is only logged as mapping to Unknown.
        /// </summary>
        public void TrackForDataCollection(string commandAnalyticsLabel, CardType cardType = CardType.Unknown)
        {
            _logHelper?.LogEnter(() => $"label: {commandAnalyticsLabel} ");

            if (!string.IsNullOrEmpty(commandAnalyticsLabel))
            {
                ClickEvent clickEvent = MapAnalyticsLabelToClickEvent(commandAnalyticsLabel);
                // An add-printer label overrides whatever card type the caller passed.
                if (clickEvent == ClickEvent.AddPrinter)
                {
                    // Set card type to Add Printer
                    cardType = CardType.AddPrinter;
                }
                if (clickEvent != ClickEvent.Unknown)
                {
                    DataCollector.Instance.ClickEventAction(clickEvent, cardType);
                }

                _logHelper?.LogInfo(LogLevel.debug, () => $"ClickEventAction {commandAnalyticsLabel} mapped to {clickEvent}");
            }

            _logHelper?.LogExit();
        }

        /// <summary>
        /// Builds one simpleUi event from the arguments and publishes it alone in an envelope with
        /// the current metadata; the screen path defaults to "/" here, unlike
        /// CreateSimpleUiCDMEventData where it defaults to null.
        /// </summary>
        public void SendSimpleUiEventAction(
            SimpleUiAction action, string screenName, string activity = null, string screenPath = "/", string screenMode = null, string controlName = null, 
            string controlDetail = null, string actionAuxParameters = null)
        {
            try
            {
                var eventData = new EventData();

                eventData.Add("valveControllerMetadata", _valveControllerMetaData?.ToDictionary());
                
                eventData.Add("events", new Dictionary<dynamic, dynamic>[]{ CreateSimpleUiCDMEventData( action , screenName, activity, screenPath, screenMode, controlName, controlDetail, actionAuxParameters) });

                _logHelper?.LogInfo(LogLevel.debug, () => $"SendUiEvent action:{action}, screen:{screenName}, activity:{activity}, " +
                    $"Path:{screenPath}, mode:{screenMode}, control:{controlName}, detail:{controlDetail}, actionAuxParameters: {actionAuxParameters} ");

                Publisher?.Publish(JarvisDataCollectionEventName.CdmEvent, eventData);
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                _logHelper?.LogExit();
            }
        }
        #endregion

        /// <summary>
        /// Turns any object into event fields by reflection: each public property becomes a key
        /// with its first letter lowercased, enum values become their names and string values are
        /// lowercased. Example: a property DeviceType holding an enum value Usb becomes
        /// "deviceType": "usb". The result is wrapped with the category name and its schema, and an
        /// unknown category throws ArgumentException from GetTelemetrySchemas.
        /// </summary>
        private Dictionary<dynamic, dynamic> CreateCDMTelemetryEventDetails(dynamic schemaObjects, CDMTelemetryEventCategory eventCategory)
        {

            Dictionary<dynamic, dynamic> eventObjects = new Dictionary<dynamic, dynamic>();
            
            foreach (PropertyInfo prop in schemaObjects.GetType().GetProperties())
            {
                var value = prop.GetValue(schemaObjects); 
                // Enum values are turned into names first so the string branch below lowercases
                // them too.
                if(prop.PropertyType.IsEnum)
                {
                    value = value.ToString();
                }
                if (value is string)
                {
                    eventObjects[StringExtensions.FirstCharToLower(prop.Name)] = value.ToString().ToLower();
                }
                else
                {
                    // Non-string values, including null, are stored as they are.
                    eventObjects[StringExtensions.FirstCharToLower(prop.Name)] = value;
                }                
            }

            return (new DataCollectionService.DataValveCDMEvent(eventObjects, eventCategory.ToString(), GetTelemetrySchemas(eventCategory)).ToEventData());
        }

        /// <summary>
        /// Accepts either one object or a list of them; each object gets the category's version
        /// written into its Version property before reflection, so the version is one of the
        /// reflected fields. All resulting events go out in a single envelope. An unknown category
        /// or an object without a settable Version throws inside the try, is logged, and nothing is
        /// published.
        /// </summary>
        public void SendCDMTelemetryEventDetails(dynamic eventDetails, CDMTelemetryEventCategory category)
        {

            try
            {
                List<Dictionary<dynamic, dynamic>> eventDataArray = new List<Dictionary<dynamic, dynamic>>();


                // Only a list counts as a batch; any other object, including an enumerable that is
                // not an IList, is treated as a single event.
                if (eventDetails is IEnumerable && eventDetails is IList)
                {
                    foreach (dynamic schemaObject in ((IEnumerable)eventDetails))
                    {
                        schemaObject.Version = GetTelemetrySchemasVersion(category);
                        eventDataArray.Add(CreateCDMTelemetryEventDetails(schemaObject, category));
                    }
                }
                else 
                {
                    eventDetails.Version = GetTelemetrySchemasVersion(category);
                    eventDataArray.Add(CreateCDMTelemetryEventDetails(eventDetails, category));
                }

                EventData eventData = new EventData();
                eventData.Add("valveControllerMetadata", _valveControllerMetaData?.ToDictionary());
                eventData.Add("events", eventDataArray);
                _logHelper?.LogInfo(LogLevel.debug, () => string.Format("SendCDMTelemetryEventDetails values:{0}", (object)eventDetails));
                Publisher?.Publish(JarvisDataCollectionEventName.CdmEvent, eventData);

            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                _logHelper?.LogExit();
            }
        }

        #region DataValve

        /// <summary>
        /// Built lazily and rebuilt whenever no configuration exists or its ingress client id is
        /// empty. Both client ids must be set for a configuration to be built; otherwise the getter
        /// returns the previous value, which is null before the first build. The arithmetic
        /// arguments evaluate to 86400, 7200 and 300, and the batching properties set 250, 10, 300
        /// and 60 by name.
        /// </summary>
        public Configuration DataCollectionServiceConfiguration
        {
            get
            {
                if (string.IsNullOrEmpty(_configuration?.dataIngress.clientId))
                {
                    // With no ingress client id the stack is read again, and the check below then
                    // skips building, so the previous configuration is returned.
                    if (_ingressClientId == null)
                    {
                        this._stack = GetStack();
                    }

                    if (DataIngressClientId != null && ValveClientId != null)
                    {
                        _configuration = new Configuration(_stack, _stack, DataIngressClientId, ValveClientId, null, null, 24 * 60 * 60, 1000, 2 * 60 * 60, 250, 10, 5 * 60, 60, Configuration.ProcessingState.SecondaryValveWithPrimaryFallback)
                        {
                            IsVerboseLoggingEnabled = true,
                            AllowQueue = true,
                            AllowBatching = true,
                            BatchingMaximumEventPerNotification = 250,
                            BatchingMinimumEventPerNotification = 10,
                            BatchingMaximumEventAge = 5 * 60,
                            BatchingEvaluationFrequency = 60
                        };
                    }
                }

                return _configuration;
            }
        }

        /// <summary>
        /// Returns the account id that SetupLoginHandler or LoginChangedHandler last stored; null
        /// before login or after logout.
        /// </summary>
        public string DataCollectionServiceAccountId()
        {
            return _acctId;
        }

        /// <summary>
        /// Each dictionary entry becomes a CDM object with the key as its tree identifier and the
        /// value as its tree, and the shared service filters them with the current metadata. The
        /// method waits up to 5000 ms for the callback: if it has not fired, the empty dictionary
        /// created here is returned, and if it fired with no results, null is returned.
        /// </summary>
        public async Task<Dictionary<string, string>> FilterCDMTrees(Dictionary<string, string> cdmObjects, string deviceId)
        {
            SemaphoreSlim filterCdmDone = new SemaphoreSlim(0, 2); // released by the callback and by finally, in either order
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"Input: {Newtonsoft.Json.JsonConvert.SerializeObject(cdmObjects)}");
                await DataCollectionService.Shared.FilterCDMTrees(cdmObjects.Select(kv => new DataCollectionService.CDMObject() { TreeGun = kv.Key, Tree = kv.Value }).ToArray(),
                    this._valveControllerMetaData,
                    (filtered) =>
                    {
                        _logHelper?.LogInfo(LogLevel.exhaustive, () => $"filtered :{filtered != null && filtered.Any()}");

                        // Replaces result with the converted filter output; failures appear under
                        // the "ErrorDataValve" key.
                        result = ConvertResultToDictionary<DataCollectionService.CDMObject>(filtered, (val) => val.TreeGun, (val) => val.Tree);
                        filterCdmDone.Release();
                    });
                // The wait result is not checked, so a timeout just continues to return whatever
                // result holds at that point.
                await filterCdmDone.WaitAsync(5000);
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"Output: {Newtonsoft.Json.JsonConvert.SerializeObject(result)}");
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"valveControllerMetaData: {Newtonsoft.Json.JsonConvert.SerializeObject(this._valveControllerMetaData)}");

            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                filterCdmDone.Release();
            }

            return result;
        }

        /// <summary>
        /// Same flow as FilterCDMTrees for LEDM data: the keys become resource URIs, the 5000 ms
        /// wait applies, and the empty-dictionary or null outcomes match.
        /// </summary>
        public async Task<Dictionary<string, string>> FilterLEDMTrees(Dictionary<string, string> ledmObjects, string deviceId)
        {
            SemaphoreSlim filterDone = new SemaphoreSlim(0, 2); // released by the callback and by finally, in either order
            Dictionary<string, string> result = new Dictionary<string, string>();
            try
            {
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"Input: {Newtonsoft.Json.JsonConvert.SerializeObject(ledmObjects)}");
                await DataCollectionService.Shared.FilterLEDMTrees(ledmObjects.Select(kv => new DataCollectionService.LEDMObject() { ResourceUri = kv.Key, Tree = kv.Value }).ToArray(),
                    this._valveControllerMetaData,
                    (filtered) =>
                    {
                        _logHelper?.LogInfo(LogLevel.exhaustive, () => $"filtered :{filtered != null && filtered.Any()}");

                        result = ConvertResultToDictionary<DataCollectionService.LEDMObject>(filtered, (val) => val.ResourceUri, (val) => val.Tree);
                        filterDone.Release();
                    });
                await filterDone.WaitAsync(5000);
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"Output: {Newtonsoft.Json.JsonConvert.SerializeObject(result)}");
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"valveControllerMetaData: {Newtonsoft.Json.JsonConvert.SerializeObject(this._valveControllerMetaData)}");

            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                filterDone.Release();
            }

            return result;
        }

        /// <summary>
        /// Returns null without calling the service when the href or the tree is blank. Otherwise
        /// sends the request, response and printer info to the shared service and waits up to 5000
        /// ms for its callback, returning the converted filter output, the initial empty dictionary
        /// on timeout, or null when the callback gets no results.
        /// </summary>
        public async Task<Dictionary<string, string>> FilterPrinterTreeAsync(string hrefValue, string httpRequestMethodValue, string treeValue, string contentTypeValue, string makeAndModelValue, string productNumberValue, string skuIdentifier, string firmwareVersionValue, string cdmDiscoveryTreeValue, object metadata)
        {
            if (string.IsNullOrWhiteSpace(hrefValue))
            {
                return null;
            }

            if (string.IsNullOrWhiteSpace(treeValue))
            {
                return null;
            }

            // The caller's metadata takes priority; only a null argument falls back to the stored
            // valve controller metadata.
            if (metadata == null)
                if (this._valveControllerMetaData != null)
                    metadata = this._valveControllerMetaData;

            SemaphoreSlim filterDone = new SemaphoreSlim(0, 2); // released by the callback and by finally, in either order
            Dictionary<string, string> result = new Dictionary<string, string>();

            try
            {
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"Input: {httpRequestMethodValue} {hrefValue} {contentTypeValue} Tree:{treeValue}");

                // The metadata is passed with an "as" cast, so an object of another type reaches
                // the service as null.
                await DataCollectionService.Shared.FilterPrinterTree(
                    new PrinterRequest() { Href = hrefValue, HttpRequestMethod = httpRequestMethodValue },
                    new PrinterResponse() { Tree = treeValue, ContentType = contentTypeValue },
                    new PrinterInfo() { MakeAndModel = makeAndModelValue, ProductNumber = productNumberValue, SkuIdentifier = skuIdentifier, FirmwareVersion = firmwareVersionValue, CdmDiscoveryTree = cdmDiscoveryTreeValue },
                    metadata as DataCollectionService.ValveControllerMetaData,
                    (filtered) =>
                    {
                        _logHelper?.LogInfo(LogLevel.exhaustive, () => $"filtered :{filtered != null && filtered.Any()}");
                        result = ConvertResultToDictionary<HP.Jarvis.DataCollection.platforms.shared.DataCollectionService.DataValve.FilteredObject>(filtered, (val) => val.ResourceId, (val) => val.Tree);
              

                        filterDone.Release();
                    });
                await filterDone.WaitAsync(5000);
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"Output: {Newtonsoft.Json.JsonConvert.SerializeObject(result)}");
                _logHelper?.LogInfo(LogLevel.exhaustive, () => $"valveControllerMetaData: {Newtonsoft.Json.JsonConvert.SerializeObject(metadata)}");
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
            finally
            {
                filterDone.Release();
            }

            return result;
        }

        public void InvalidateCache()
        {
            try
            {
                DataCollectionService.Shared.InvalidateCache();
            }
            catch (Exception ex)
            {
                _logHelper?.LogException(string.Empty, ex);
            }
        }

        /// <summary>
        /// Requests the filters for a device and reports them through two callbacks: setResult gets
        /// the raw result first, and setJsonData gets the JSON text or null. The returned flag is
        /// whatever the callback has set by the time the awaited call returns, and stays false for
        /// a null device, a failure result or an exception.
        /// </summary>
        public async Task<bool> FetchFilters(DeviceDataContract device, Action<string> setJsonData, Action<dynamic> setResult)
        {
            if (device == null)
            {
                return false;
            }

            IHttpResponseMessage resp = null;
            string jsonData = null;
            bool succeeded = false;
            _logHelper?.LogEnter();

            try
            {

                await DataCollectionService.Shared.GetPrinterFilters(device.Uuid,
                 async (result) =>
                 {
                     setResult?.Invoke(result);
                     if (result is  DataCollectionService.ControlledData.ResultType<object>.Success)
                     {
                         var successValue = result.GetSuccessValue();
                         _logHelper?.LogInfo(LogLevel.verbose, ()=> $"GetPrinterFilters is success");
                         succeeded = true;
                         // A success may wrap another success; the inner value is unwrapped and
                         // treated as either a response or a JSON string.
                         if (successValue.GetType() == typeof(DataCollectionService.ControlledData.ResultType<object>.Success))
                         {
                             var innerSuccessValue = ((DataCollectionService.ControlledData.ResultType<object>.Success)successValue).GetSuccessValue();
                             if(innerSuccessValue is IHttpResponseMessage)
                             {
                                 resp = (IHttpResponseMessage)innerSuccessValue;
                             }
                             else if(innerSuccessValue.GetType() == typeof(string))
                             {
                                 jsonData = (string)innerSuccessValue;
                                 _logHelper?.LogInfo(LogLevel.verbose, () => $"GetPrinterFilters jsonData:{innerSuccessValue}");
                             }
                         }
                         else if (successValue is IHttpResponseMessage)
                         {
                             
                             resp = (IHttpResponseMessage) successValue;
                             _logHelper?.LogInfo(LogLevel.verbose, () => $"GetPrinterFilters resp:{resp}");
                         }
                         else if (successValue.GetType() == typeof(string))
                         {
                             jsonData = (string)successValue;
                             _logHelper?.LogInfo(LogLevel.verbose, () => $"GetPrinterFilters success:{successValue}");
                         }
                         else
                         {
                             _logHelper?.LogInfo(LogLevel.verbose, () => $"GetPrinterFilters is success but result is of type {successValue.GetType()}");
                         }

                     }
                     else if (result is DataCollectionService.ControlledData.ResultType<object>.Failure)
                     {
                         // A failure is turned into a response object built from the error, so it
                         // goes through the same response handling below.
                         Exception err = result.GetErrorValue();
                         _logHelper?.LogException($"GetPrinterFilters is failure", err);
                         resp = new HPHttpResponseMessageFacade(err);
                     }
                     else
                     {
                         //should not be hit
                         _logHelper?.LogInfo(LogLevel.verbose, () => $"GetPrinterFilters is of tyep {result.GetType()}");
                     }
                     // A response wins over a string: its content is read only when the status is
                     // a success and content exists, otherwise setJsonData gets null. Without a
                     // response, a non-blank string is passed on, and anything else also yields
                     // null.
                     if (resp != null)
                     {
                         if (resp.IsSuccessStatusCode && resp.Content != null)
                         {
                             jsonData = await resp.Content.ReadAsStringAsync();
                             if (jsonData != null)
                             {
                                 setJsonData?.Invoke(jsonData);
                                 _logHelper?.LogInfo(LogLevel.verbose, () => "2 jsonData:" + jsonData);
                             }
                         }
                         else
                         {
                             setJsonData?.Invoke(null);
                         }

                     }
                     else if (!string.IsNullOrWhiteSpace(jsonData))
                     {
                         setJsonData?.Invoke(jsonData);
                         _logHelper?.LogInfo(LogLevel.verbose, () => "3 jsonData:" + jsonData);
                     }
                     else
                     {
                         setJsonData?.Invoke(null);
                     }
                 }
                 );

            }
            catch (Exception ex)
            {
                succeeded = false;
                _logHelper?.LogException(" exception ", ex);
            }

            _logHelper?.LogExit();

            return succeeded;
        }

        /// <summary>
        /// Registers the device's printer with the shared service and reports the success value, or
        /// null on failure, through setResult, which must not be null because it is invoked without
        /// a null check. The result is true only when the callback saw a non-null success value
        /// before the awaited call returned.
        /// </summary>
        public async Task<bool> GenerateFilters(DeviceDataContract device, Action<string> setJsonData, Action<dynamic> setResult)
        {
            bool succeeded = false;

            if (device == null)
            {
                return false;
            }

            _logHelper?.LogEnter();

            try
            {
                // Missing uuid, country or product number is only logged; registration is still
                // attempted with those values.
                if (string.IsNullOrWhiteSpace(device.Uuid) || string.IsNullOrWhiteSpace(device.CountryAndRegionName) || string.IsNullOrWhiteSpace(device.ProductNumber))
                {
                    _logHelper?.LogError($"please run Get Product Info first ");
                }

                await DataCollectionService.Shared.RegisterPrinter(
                    new Printer(device.Uuid, device.CountryAndRegionName, device.ProductNumber, device.FirmwareVersion),
                    async (result) =>
                    {
                        if (result is DataCollectionService.ControlledData.ResultType<object>.Success)
                        {
                            var data = result.GetSuccessValue();
                            _logHelper?.LogInfo(LogLevel.verbose, () => $"RegisterPrinterCallback is success " + data.ToString());

                            if (data != null)
                            {
                                succeeded = true;
                            }

                            setResult.Invoke(data);
                        }
                        else
                        {
                            setResult.Invoke(null);
                            _logHelper?.LogInfo(LogLevel.verbose, $"RegisterPrinterCallback is Failure");
                        }
                    }
                    );
            }
            catch (Exception ex)
            {
                succeeded = false;
                _logHelper?.LogException(" exception ", ex);
            }

            _logHelper?.LogExit();

            return succeeded;
        }

        /// <summary>
        /// Publishes each notification that contains at least one event with a filter, one per
        /// envelope with a tracking id, and returns true when any was published. Publisher must
        /// already exist, since it is used here without a null check, so Initialize has to run
        /// first.
        /// </summary>
        public async Task<bool> PublishPrebuiltCdmNotifications(DeviceDataContract device, List<EventNotification> eventNotifications)
        {
            _logHelper?.LogEnter("CDMOverUsb: ");

            // Unsubscribing before subscribing keeps one status handler per publisher id across
            // repeated calls.
            _subscriber.Unsubscribe(JarvisDataCollectionEventName.CdmEventStatus, Publisher.id);

            _subscriber.Subscribe(JarvisDataCollectionEventName.CdmEventStatus, Publisher.id, handleEventData);

            bool succeeded = false;
            int index = 0;
            var timestamp = DateTime.UtcNow.ToString("yyyy-MM-ddThh:mm:ss.fffZ");
            foreach (EventNotification eventNotification in eventNotifications)
            {
                // The index counts every notification from 1, including ones that are skipped, so
                // tracking ids can have gaps.
                index += 1;
                EventNotification[] arrEvent = new EventNotification[] { eventNotification };
                // One event with a filter is enough to publish the whole notification, including
                // its unfiltered events.
                bool filterFound = eventNotification.Events.Any(prebuiltEvent => prebuiltEvent.Filter != null);


                // The message lists every event without a filter; when all have filters it reads
                // as a harmless note. The lambda also sets succeeded, but the filterFound branch
                // below sets it on its own.
                _logHelper?.LogError(() =>
                {
                    var sb = new StringBuilder();
                    foreach (Event prebuiltEvent in eventNotification.Events)
                    {
                        if (prebuiltEvent.Filter == null)
                        {
                            sb.Append($"no filter found for {prebuiltEvent.EventCategory} {prebuiltEvent.SequenceNumber}" + Environment.NewLine);
                        }
                        else
                        {
                            succeeded = true;
                        }
                    }


                    var str = $"CDMOverUsb: {sb.ToString()}";
                    if (string.IsNullOrWhiteSpace(sb.ToString()))
                    {
                        str = "Filter found, no error (ignore)";
                    }

                    return str;
                });


                if (filterFound)
                {
                    succeeded = true;
                    // Example: subscription id "abc" on the second notification in the list gives
                    // "ev_abc_2".
                    string trackingIdentifier = $"ev_{eventNotification.SubscriptionId}_{index}";

                    EventData eventData = new EventData();

                    // The single notification is serialized to JSON and sent as a one-item
                    // sequence under "notifications".
                    eventData.Add("notifications", arrEvent.Select((r) => Newtonsoft.Json.JsonConvert.SerializeObject(r)));
                    eventData.Add("trackingIdentifier", trackingIdentifier);
                    Publisher.Publish(JarvisDataCollectionEventName.CdmEvent, eventData);
                    _logHelper?.LogInfo(LogLevel.exhaustive, () => "CDMOverUsb: trackingIdentifier :" + trackingIdentifier);
                }
            }

            _logHelper?.LogExit("CDMOverUsb: ");
            return succeeded;
        }

        /// <summary>
        /// Logs the "data" entry of each status event received, prefixing the event name for
        /// anything other than CdmEvent.
        /// </summary>
        private void handleEventData(HP.Jarvis.EventService.EventInfo eventInfo)
        {

            if (eventInfo.eventName.Equals(JarvisDataCollectionEventName.CdmEvent))
            {
                _logHelper?.LogInfo(LogLevel.debug, () => $"CDMOverUsb: event info :{eventInfo.eventData["data"]}");
            }
            else
            {
                _logHelper?.LogInfo(LogLevel.debug, () => $"CDMOverUsb: event info :{eventInfo.eventName} : {eventInfo.eventData["data"]}");
            }
        }

        #endregion

        #region Register
        /// <summary>
        /// Returns null when the device, postcard, device manager or its connected service is
        /// missing; otherwise returns the URL from starting identity bootstrapping for the device.
        /// </summary>
        private async Task<string> PerformRegistrationStep1(DeviceDataContract device, string postcard)
        {
            string viaUrl = null;
            if (device == null || string.IsNullOrWhiteSpace(postcard))
            {
                return viaUrl;
            }

            if (DeviceManager == null)
            {
                return null;
            }

            IConnectedService connectedService = DeviceManager.ConnectedService;
            if (connectedService != null)
            {
                viaUrl = await connectedService.InitiateIdentityBootstraping(device, postcard);
            }
            else
            {
                _logHelper?.LogError("CDMOverUsb: DeviceManager.ConnectedService is null");
            }
            return viaUrl;
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Defaults to prod. When the server setting has a value, prod stays prod and ptt maps to
        /// limited; any other value checks the developer flags, where the dev stack flag is tested
        /// before the local one, so with both on the result is dev. A missing setting or no flag
        /// leaves prod.
        /// </summary>
        private Configuration.Stack GetStack()
        {
            var defaultStack = Configuration.Stack.prod;

            var useServer = CommonConventionsPerServer.Singleton?.UseServer;
            if (useServer.HasValue)
            {
                if (useServer == HP.Jarvis.DevSettings.stackTypes.prod)
                    defaultStack = Configuration.Stack.prod;
                else if (useServer == HP.Jarvis.DevSettings.stackTypes.ptt)
                    defaultStack = Configuration.Stack.limited;
                else if (_developerSettings?.IsCustomFeatureEnabled("UseHpsmartDevStack") ?? false)
                    defaultStack = Configuration.Stack.dev;
                else if (_developerSettings?.IsCustomFeatureEnabled("UseHpsmartLocalDevStack") ?? false)
                    defaultStack = Configuration.Stack.local;
            }

            return defaultStack;
        }

        /// <summary>
        /// Turns filter results into key and value pairs using the given selectors. Returns null
        /// for a null or empty array. Successes of the three known object types give their own
        /// pairs; anything else is treated as a failure and stored under "ErrorDataValve" with the
        /// error as JSON or text.
        /// </summary>
        private Dictionary<string, string> ConvertResultToDictionary<T>(DataCollectionService.ControlledData.ResultType<T>[] result,
            Func<T, string> keyFunc, Func<T, string> valFunc)
        {
            if (result == null || result.Any() == false)
            {
                return null;
            }

            // Pairs with a null value are dropped, and for a repeated key only the first pair is
            // kept. Example: two failures both produce "ErrorDataValve", and only the first error
            // survives.
            return result?
                .Select(r =>
                {
                    _logHelper?.LogInfo(LogLevel.debug, () => $"result has value {r}");
                    if (r is DataCollectionService.ControlledData.ResultType<DataCollectionService.CDMObject>.Success)
                    {
                        var value = r.GetSuccessValue();
                        return new KeyValuePair<string, string>(keyFunc(value), valFunc(value));
                    }
                    if (r is DataCollectionService.ControlledData.ResultType<DataCollectionService.LEDMObject>.Success)
                    {
                        var value = r.GetSuccessValue();
                        return new KeyValuePair<string, string>(keyFunc(value), valFunc(value));
                    }
                    if (r is DataCollectionService.ControlledData.ResultType<HP.Jarvis.DataCollection.platforms.shared.DataCollectionService.DataValve.FilteredObject>.Success)
                    {
                        var value = r.GetSuccessValue();
                        return new KeyValuePair<string, string>(keyFunc(value), valFunc(value));
                    }
                    else// Failure
                    {
                        _logHelper?.LogError(()=> $"r : {r}");
                        var err = r.GetErrorValue();
                        // Valve filter errors are stored as JSON; any other error falls back to
                        // its ToString text.
                        if (err is DataCollectionService.ValveFilterError verr)
                        {
                            _logHelper?.LogException(() => $"verr : {verr.ToJson()}  data:{verr.Data} errType:{verr.ErrorType} reason:{verr.Reason}", err);
                            return new KeyValuePair<string, string>("ErrorDataValve", verr.ToJson());
                        }
                        _logHelper?.LogException("some other error ", err);
                        return new KeyValuePair<string, string>("ErrorDataValve", err.ToString());
                    }
                }).Where(r => r.Value != null).GroupBy(kv => kv.Key).ToDictionary(g => g.Key, g => g.First().Value);
        }
        #endregion

        #region Simple UI

        /// <summary>
        /// Private list of category names numbered from 0 in this order; it holds fewer names than
        /// the public category enum used by the schema maps.
        /// </summary>
        enum SimpleUiEventCategory
        {
            simpleUi = 0,
            scanAcquireTask,
            printBasicTask,
            imageAcquireTask,
            printerDiscoveryList,
            hpcLoginSummary,
            printQueueInfo,
            smartTaskSummary,
            deviceSetupSummary
        }

        // Map the click event from analytics to ClickEvent
        private static Dictionary<string, ClickEvent> _clickEventAnalyticsDataMap = new Dictionary<string, ClickEvent>()
        {
            { "/DevicePicker/DeviceSelectionAndDiscovery" , ClickEvent.AddPrinter },
            { "/Print/PrintPhotos" , ClickEvent.PrintPhotosTile},
            { "/Print/PrintPhotosIppPreview" , ClickEvent.PrintPhotosTile},
            { "/Print/PrintDocument" , ClickEvent.PrintDocumentsTile },
            { "/Print/PrintDocumentIppPreview" , ClickEvent.PrintDocumentsTile},
            { "/ScanCapture/ScanCapture" , ClickEvent.ScanTile },
            { "/Printer/PrinterInformation" , ClickEvent.SettingsTile },
            { "/HpConnected/MnsInstantInk" , ClickEvent.InstantInkTile },
            { "/HpConnected/HpMnsPrintPlans" , ClickEvent.InstantInkTile },
            { "/HpConnected/MnsGetSupplies" , ClickEvent.SuppliesTile },
            { "/Support/FunTile" , ClickEvent.PrintablesTile },
            { "/Support/OnlineProductSupport4" , ClickEvent.HelpTile },
            { "/SmartTasks/SmartTasks" , ClickEvent.ShortcutsTile },
            { "/SoftFax/SoftFax" , ClickEvent.SoftFaxTile },
            { "/SmartClick/SmartClickPrint" , ClickEvent.SmartClickTile },
            { "/CloudScan/CloudScan" , ClickEvent.CloudScansTile },

            { "PrintPhotos" , ClickEvent.PrintPhotosTile},
            { "PrintDoc" , ClickEvent.PrintDocumentsTile },
            { "ScanCapture" , ClickEvent.ScanTile },
            { "PrinterInfo" , ClickEvent.SettingsTile },
            { "SmartTasks" , ClickEvent.ShortcutsTile },
            { "SoftFax" , ClickEvent.SoftFaxTile }
        };

        /// <summary>
        /// Exact, case-sensitive lookup in the analytics label table; labels not in it, e.g.
        /// "printphotos" in lowercase, return ClickEvent.Unknown.
        /// </summary>
        private ClickEvent MapAnalyticsLabelToClickEvent(string analyticsLabel)
        {
            if (_clickEventAnalyticsDataMap.ContainsKey(analyticsLabel))
            {
                return _clickEventAnalyticsDataMap[analyticsLabel];
            }

            return ClickEvent.Unknown;
        }

        /// <summary>
        /// Throws ArgumentException for a category without a schema entry; callers in this class
        /// catch it and log it, so nothing is published.
        /// </summary>
        private string GetTelemetrySchemas(CDMTelemetryEventCategory key)
        {
            if (_telemetrySchemasDataMap.ContainsKey(key))
            {
                return _telemetrySchemasDataMap[key];
            }

            throw new ArgumentException("Schema not found.");
        }

        /// <summary>
        /// Same lookup rule as GetTelemetrySchemas, over the version map.
        /// </summary>
        private string GetTelemetrySchemasVersion(CDMTelemetryEventCategory key)
        {
            if (_telemetrySchemasVersionMap.ContainsKey(key))
            {
                return _telemetrySchemasVersionMap[key];
            }

            throw new ArgumentException("Schema not found.");
        }

        /// <summary>
        /// Sends a fixed button click on the welcome screen, with the given action text as the
        /// control name.
        /// </summary>
        public void SendConsentForTelemetry(string action)
        {
            SendSimpleUiEventAction(SimpleUiAction.ControlButtonClicked, "AppWelcome", "Privacy-v01", "/", null, action);
        }

        #endregion
    }
}
