/*
 * Holds the service endpoints, redirect URIs and client identity strings the app uses, chosen by
 * region, platform and the selected server stack. Init creates the one shared instance and records
 * platform, app name and region. UpdatePerServer must then run to pick the stack, pull identity
 * strings through GetIdentityString, and fill the URL properties, partly from fixed strings and
 * partly through UpdateDynAddresses, which indexes the URLBases table by region, stack and
 * service. The computed properties and the Func-valued properties read this shared state each time
 * they are called, so their results follow the latest Init and UpdatePerServer.
 * GenerateLandingPageState and ExtractParamsFromLandingPageState turn a small dictionary into a
 * base64url JSON state string and back.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Linq;
using HP.Jarvis.DevSettings;
using HP.Jarvis.SysUtils;
using HP.Jarvis.Logger;
using HP.Jarvis.Http;
using HP.Jarvis.ValueStore;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using HP.Jarvis.Auth;

namespace CDMTelemetry
{
    /// <summary>
    /// Instances come only from Init, through the private constructor, and are reached through
    /// Singleton. Most properties stay null until UpdatePerServer has run, and a later call
    /// overwrites them all again for the newly selected stack.
    /// </summary>
    public class CommonConventionsPerServer
    {
        /// <summary>
        /// Only a default: Init overwrites it from systemInfo. It is part of every identity key
        /// that GetIdentityString tries, and it decides the Mac or non-Mac branches in
        /// UpdatePerServer.
        /// </summary>
        public HP_Platform Os { get; private set; } = HP_Platform.HP_PLATFORM_SMART;
        /// <summary>
        /// Init sets this to the system app name with spaces removed, so an app name of "My App"
        /// becomes "MyApp", and a null name stays null. Only this space-free form goes into
        /// identity lookup keys.
        /// </summary>
        public String AppName { get; private set; } = "HPEasystart";
        /// <summary>
        /// Init keeps the system app name unchanged here, spaces included. GenerateLandingPageState
        /// sends it as the appName field of the state.
        /// </summary>
        public String AppDisplayName { get; private set; } = "HPEasystart";

        /// <summary>
        /// Base URLs for one service family. Each ends with a slash, so the properties below append
        /// relative paths with no separator of their own. These constants are only reached through
        /// the URLBases table.
        /// </summary>
        private const String HP_SMART_BASE = "https://www.printhub.example/";
        private const String HP_SMART_BASE_PIE = "https://www.printhub-pie.example/";
        private const String HP_SMART_BASE_STAGE = "https://www.printhub-stage.example/";

        private const String HP_SMART_BASE_CHINA = "https://www.printhub-cn.example/";
        private const String HP_SMART_BASE_CHINA_PIE = "https://www.printhub-pie.example/";
        private const String HP_SMART_BASE_CHINA_STAGE = "https://www.printhub-cn-stage.example/";

        private const String HP_API_SMART_BASE = "https://api.printhub.example/";
        private const String HP_API_SMART_BASE_PIE = "https://api.printhub-pie.example/";
        private const String HP_API_SMART_BASE_STAGE = "https://api.printhub-stage.example/";

        private const String HP_API_SMART_BASE_CHINA = "https://api.printhub-cn.example/";
        private const String HP_API_SMART_BASE_CHINA_PIE = "https://api.printhub-pie.example/";
        private const String HP_API_SMART_BASE_CHINA_STAGE = "https://api.printhub-cn-stage.example/";

        private const String OSS_HPCONNECTED_BASE = "https://oss.connectedsvc.example/";
        private const String OSS_HPCONNECTED_BASE_PIE = "https://oss.connectedsvc-pie.example/";
        private const String OSS_HPCONNECTED_BASE_STAGE = "https://oss.connectedsvc-stage.example/";

        private const String OSS_HPCONNECTED_BASE_CHINA = "https://oss.connectedsvc-cn.example/";
        private const String OSS_HPCONNECTED_BASE_CHINA_PIE = "https://oss.connectedsvc-pie.example/";
        private const String OSS_HPCONNECTED_BASE_CHINA_STAGE = "https://oss.connectedsvc-cn-stage.example/";


        /// <summary>
        /// First index into URLBases: 0 for outside China, 1 for within, as set by Init. It stays 0
        /// until Init assigns it.
        /// </summary>
        Int32 iRegion;
        /// <summary>
        /// Cast to Int32 the members give 0 and 1, which line up with the two outer blocks of
        /// URLBases.
        /// </summary>
        private enum RegionType { eOutsideChina, eWithinChina };
        /// <summary>
        /// Second index into URLBases, one row per stack. UpdateDynAddresses receives one of these
        /// from UpdatePerServer, and the switch there matches against them.
        /// </summary>
        private const Int32 iProd = 0;
        private const Int32 iPie = 1;
        private const Int32 iStage = 2;

        /// <summary>
        /// Third index into URLBases, one column per service family in each row.
        /// </summary>
        private const Int32 iHPSmart = 0;
        private const Int32 iAPIHPSmart = 1;
        private const Int32 iOSSHPConnected = 2;

        /// <summary>
        /// A 2 x 3 x 3 table indexed as [region, stack, service]. For example, [1, 2, 0] yields
        /// HP_SMART_BASE_CHINA_STAGE and [0, 0, 2] yields OSS_HPCONNECTED_BASE. An index outside
        /// these bounds throws IndexOutOfRangeException.
        /// </summary>
        private String[,,] URLBases =
        {
            {
            { HP_SMART_BASE, HP_API_SMART_BASE, OSS_HPCONNECTED_BASE },
            { HP_SMART_BASE_PIE, HP_API_SMART_BASE_PIE, OSS_HPCONNECTED_BASE_PIE },
            { HP_SMART_BASE_STAGE, HP_API_SMART_BASE_STAGE, OSS_HPCONNECTED_BASE_STAGE }
            },
            {
            { HP_SMART_BASE_CHINA, HP_API_SMART_BASE_CHINA, OSS_HPCONNECTED_BASE_CHINA },
            { HP_SMART_BASE_CHINA_PIE, HP_API_SMART_BASE_CHINA_PIE, OSS_HPCONNECTED_BASE_CHINA_PIE },
            { HP_SMART_BASE_CHINA_STAGE, HP_API_SMART_BASE_CHINA_STAGE, OSS_HPCONNECTED_BASE_CHINA_STAGE }
            }
        };

        public static string EASYSTARTPRO_DOWNLOAD_URL;


        /// <summary>
        /// Starts as null in the constructor and is replaced only through SetHttpProvider.
        /// </summary>
        private IHttpProvider _httpProvider;
        /// <summary>
        /// Init refuses a null value before it constructs, so members that read this field without
        /// a null check rely on that guarantee.
        /// </summary>
        private readonly IDeveloperSettings _devSettings;


        /// <summary>
        /// This link and the other fixed links below always read the production row, whatever
        /// UseServer is; only the region changes them. Outside China this is HP_SMART_BASE followed
        /// by "wireless-printing".
        /// </summary>
        public string AC_URL_WIFI_PRINTING
        {
            get
            {
                return URLBases[iRegion, iProd, iHPSmart] + "wireless-printing";
            }
        }

        public string AC_URL_ACTIVATE
        {
            get
            {
                return URLBases[iRegion, iProd, iHPSmart] + "activate";
            }
        }

        public string AC_URL_HPSMART
        {
            get
            {
                // Returns the bare production base for the current region. Every table entry is a
                // non-null constant.
                return URLBases[iRegion, iProd, iHPSmart] ?? "";
            }
        }

        public string TOU_HYPERLINK
        {
            get
            {
                return URLBases[iRegion, iProd, iHPSmart] + "hpctou";
            }
        }

        /// <summary>
        /// The data-collection links share the production base. This one ends with a slash while
        /// the two after it do not, so callers get them exactly as written.
        /// </summary>
        public string DATA_COLLECTION_DETAILS_HYPERLINK
        {
            get
            {
                return URLBases[iRegion, iProd, iHPSmart] + "plain/data-collection-notice/";
            }
        }

        public string PRINTER_DATA_COLLECTION_HYPERLINK
        {
            get
            {
                return URLBases[iRegion, iProd, iHPSmart] + "plain/printer-data-collection-notice";
            }
        }

        public string SERVICES_SOLUTIONS_DATA_COLLECTION_HYPERLINK
        {
            get
            {
                return URLBases[iRegion, iProd, iHPSmart] + "plain/services-data-collection-notice";
            }
        }

        /// <summary>
        /// This group and several below are filled by UpdateDynAddresses, not by the stack
        /// branches. Public setters allow outside changes, but the next UpdatePerServer overwrites
        /// them.
        /// </summary>
        public string HP_ACCOUNT_DASHBOARD_URL { get; set; }
        public string HP_SMART_SECURITY_URL { get; set; }
        public string HP_ACCOUNT_MYPRINTERS_URL { get; set; }
        public string HP_SMART_NOTIFICATIONS_ACCOUNT_URL { get; set; }
        public string HP_SMART_NOTIFICATIONS_SUPPLIES_URL { get; set; }
        public string PRIVACY_SETTINGS_URL { get; set; }
        public string NOTIFICATION_SETTINGS_URL { get; set; }
        public string SECURITY_SETTINGS_URL { get; set; }
        public string POTG_AWARENESS_URL { get; set; }
        public string SMB_PORTAL_URL { get; set; }
        public string HP_SMART_PRINTONTHEGO_PRINTERS_URL { get; set; }
        public string HP_SMART_PRINTONTHEGO_JOBQUEUE_URL { get; set; }
        public string HP_HELP_CENTER_SCAN_HP_SMART_URI { get; set; }
        public string HPC3_BASE_URI { get; set; } // OD specific. Hosts the open-data enabler.
        public string HPC3_DELETE_ACCOUNT_BASE_URL { get; set; } // OD specific.
        public string HP_HELP_CENTER_BASE_URI { get; set; }


        /// <summary>
        /// Set by UpdateDynAddresses to the hub base plus "essentials?sku=", so callers append the
        /// sku value directly.
        /// </summary>
        public String QUICK_REFERENCE_LINK_URL { get; set; }

        /// <summary>
        /// Set by UpdateDynAddresses from the third table column plus "oss/".
        /// </summary>
        public String OWS_ROOT { get; set; }

        /// <summary>
        /// Fixed per stack in the stage, pie and production branches of UpdatePerServer.
        /// </summary>
        public String AUTHZ_BASE_URL { get; set; }
        public string AUTHZ_BROWSERAUTH_LANDINGPAGE_URL { get; set; }
        public string PLATFORM_ACCT_MGMT_BASE_URL { get; set; }

        /// <summary>
        /// Both come from GetIdentityString and are null when no identity entry matches.
        /// </summary>
        public String OWS_CID { get; set; }
        public String OWS_CONST { get; set; }
        public String VAULT_BASE_URL { get; set; }
        public string JEES_BASE_URL { get; set; }
        public string JSS_BASE_URL { get; set; }
        public string JSS_FILE_STATUS_BASE_URL { get; set; }
        public string JSS_MESSAGE_HUB_URL { get; set; }
        public string ATLAS_API_MESSAGECOUNT_URL { get; set; }
        public String AVATAR_DEVICECLAIM_URL { get; set; }
        public String AVATAR_SESSIONSVC_URL { get; set; }
        /// <summary>
        /// The authorization and token URLs are set in the shared stage/pie block or in the
        /// production block. The logout URL also depends on DisableLogoutUi at the time
        /// UpdatePerServer runs.
        /// </summary>
        public String HPID_AUTHORIZATION_URL { get; set; }
        public String HPID_TOKEN_URL { get; set; }
        public String HPID_LOGOUT_URL { get; set; }
        public String HPID_LOGOUT_URL_MAC_WEB_AUTH { get; set; }
        /// <summary>
        /// UpdatePerServer fills HPC_CLIENT_ID and HPC_CLIENT_SECRET from the identity entries
        /// named HPC_CLIENT_ID_WITH_TENANCY and HPC_CLIENT_SECRET_WITH_TENANCY.
        /// </summary>
        public String HPC_CLIENT_ID { get; set; }
        public String HPC_CLIENT_SECRET { get; set; }
        public string HPC_COPTOR_CONFIGID { get; set; }
        public string HPC_COPTOR_CLIENT_ID { get; set; }
        public string HPC_COPTOR_CLIENT_SECRET { get; set; }
        public String HPC_CLIENT_ID_WITH_TENANCY { get; set; }
        public String HPC_CLIENT_SECRET_WITH_TENANCY { get; set; }
        public String EDS_SERVER_URL { get; set; }
        public String IOT_SERVER_URL { get; set; }
        public String JARVIS_TM_CLIENT_ID { get; set; }

        public String MANAGE_PRIVACY_SETTINGS_URL { get; set; }
        public String USER_CONSENT_SETTINGS_URL { get; set; }
        public String USER_CONSENT_UPDATE_SETTINGS_URL { get; set; }
        public String PRINTER_CONSENT_SETTINGS_URL { get; set; }
        public String PRINTER_CONSENT_UPDATE_SETTINGS_URL { get; set; }


        public String HELP_CENTER_INTEGRATE_URL { get; set; }
        public String HPC3_API_BASE_URI { get; set; }

        public String STRATUS_BASEURL { get; set; }


        public string INSTANT_INK_BASE_URL { get; set; }
        public String HPCONNECTED_BASE_URL { get; set; }
        public String WEBAUTH_REDIRECT { get; set; }
        public String OWS_ACF_REDIRECT { get; set; }
        public String DEVICE_MGMT_BASE_URL { get; set; }
        public String HP_PRINT_SAVED_SETTING_STORAGE_FILE { get; set; }
        public string CHATBOT_BASE_URL { get; set; }
        public string KaaS_BASE_URL { get; set; }
        public string SFS_BASE_URL { get; set; }


        /// <summary>
        /// The URL is set per stack. The jump ids and the callback are set per platform and passed
        /// on as opaque strings.
        /// </summary>
        public String MNSAPI_URL { get; set; }
        public String MNSAPI_CLIENTID_EC { get; set; }
        public String MNSAPI_CLIENTID { get; set; }
        public String MNSAPI_JUMPID_TILE { get; set; }
        public String MNSAPI_JUMPID_PRINTER_STATUS { get; set; }
        public String MNSAPI_JUMPID_SUPPORTED_SUPPLIES_PST { get; set; }
        public String MNSAPI_JUMPID_SUPPORTED_SUPPLIES_CAR { get; set; }
        public String MNSAPI_JUMPID_SUPPORTED_SUPPLIES_ACT { get; set; }
        public String MNSAPI_JUMPID_SUPPLIES_TOAST { get; set; }
        public String MNS_CALLBACK_URL { get; set; }

        /// <summary>
        /// The originator depends only on platform. The originated-from value is the same fixed
        /// string for every platform and stack.
        /// </summary>
        public String TENZING_ORIGINATOR { get; set; }
        public String TENZING_ORIGINATOR_ORIGINATEDFROM { get; set; }

        public String HELPCENTER_REDIRECT_URL { get; set; }

        public string SOFTFAX_REDIRECT_URL { get; set; }
        public string SOFTFAX_SESSION_URL { get; set; }

        public string HPSMARTCOM_CLIENT_ID { get; set; }
        public string HPSMARTCOM_CLIENT_SECRET { get; set; }

        public string SERVICEDISCOVERY_URL { get; set; }

        public string MOSAIC_CLIENT_ID { get; set; }
        public string MOSAIC_CLIENT_SECRET { get; set; }
        public string MOSAIC_SERVICE_URL { get; set; }

        public string APP_UPDATE_BASEURL { get; set; }



        public string CLOUDDEVICE_API_URL { get; set; }
        public String DEVICELOOKUP_CLIENT_ID { get; set; }
        public String DEVICELOOKUP_CLIENT_SECRET { get; set; }
        public String DDS_XAPIKEY { get; set; }
        public String SERVICE_REPO_CLIENT_ID { get; set; }

        public String POG_DATAINGRESS_CLIENT_ID { get; set; }
        public String POG_DATAVALVE_CLIENT_ID { get; set; }
        public String POG_CLIENT_BASIC_AUTH_TEXT { get; set; }  //Contains user_id:password for base64 transformation. Used in token retrival for Pog data Ingress
        public String POG_CLIENT_BASIC_AUTH_KEY { get; set; }  //Contains user_id:password for base64 transformation. Used in token retrival for Pog data Ingress
        public String POG_ROAM_APIKEY { get; set; }

        public String DATAVALVE_CLIENT_ID { get; set; }

        public String ROAM_URL { get; set; }
        /// <summary>
        /// "beta" for both stage and pie through the shared block, and a region name for
        /// production.
        /// </summary>
        public String ROAM_REGION { get; set; }
        //ROAM App ID Authentication API KEY
        public String ROAM_APIKEY { get; set; }
        public string ROAM_API_OPITIMIZED_CON_URL { get; set; }

        public string MESSAGE_HUB_URL { get; set; }
        public string STRATUS_DEVICE_PLS_BASEURL { get; set; }

        public string SHORTCUTS_SESSION_URL { get; set; }
        public string SHORTCUTS_MAIN_URL { get; set; }
        public string SHORTCUTS_FLYOUT_URL { get; set; }
        public string SHORTCUTS_SETTINGS_URL { get; set; }

        public string CEC_BASE_URL { get; set; }
        public string CEC_URL { get; set; }

        public string IRIS_URL { get; set; }
        public string ONBOARDINGAGENT_CLIENT_ID { get; set; }

        public string BOOTSTRAP_URL { get; set; }

        /// <summary>
        /// Plain strings chosen only by platform at the end of UpdatePerServer. Nothing here parses
        /// or compares them.
        /// </summary>
        public string LATEST_OPTIN_VERSION_NUMBER { get; set; }
        public string LATEST_WELCOMEPAGE_VERSION_NUMBER { get; set; }
        public string LATEST_GRANDFATHERED_VERSION_NUMBER { get; set; }

        /// <summary>
        /// Hub paths and namespaces are fixed per stack, while the connection strings come from
        /// GetIdentityString. The numbered sets are paired into the two maps below.
        /// </summary>
        public String AZURE_NH_HUB_PATH { get; set; }
        public String AZURE_NH_CONN_STR { get; set; }
        public String AZURE_NH_HUB_PATH_01 { get; set; }
        public String AZURE_NH_CONN_STR_01 { get; set; }
        public String AZURE_NH_HUB_PATH_02 { get; set; }
        public String AZURE_NH_CONN_STR_02 { get; set; }
        public String AZURE_NH_HUB_PATH_03 { get; set; }
        public String AZURE_NH_CONN_STR_03 { get; set; }
        public String AZURE_NH_HUB_PATH_04 { get; set; }
        public String AZURE_NH_CONN_STR_04 { get; set; }
        public String AZURE_NH_HUB_NS { get; set; }
        public String AZURE_NH_HUB_NS_01 { get; set; }
        public String AZURE_NH_HUB_NS_02 { get; set; }
        public String AZURE_NH_HUB_NS_03 { get; set; }
        public String AZURE_NH_HUB_NS_04 { get; set; }
        public String AZURE_CRASH_BLOB_KEY { get; set; }

        public String GOOGLE_CLIENT_ID { get; set; }
        public String GOOGLE_CLIENT_SECRET { get; set; }

        public String GOOGLE_REDIRECTURI { get; set; }

        public String AZURE_APPCONFIG_CONN_STR { get; set; }

        public String BRANCH_CLIENT_ID { get; set; }
        public String BRANCH_CLIENT_SECRET { get; set; }

        /// <summary>
        /// Both maps are rebuilt at the end of every UpdatePerServer. The hub map pairs paths 01 to
        /// 04 with their connection strings. The namespace map also includes the unnumbered path,
        /// giving five entries.
        /// </summary>
        public Dictionary<string, string> AZURE_NH_HUB_MAP { get; set; }
        public Dictionary<string, string> AZURE_NH_HUB_NS_MAP { get; set; }

        public string IPPJOB_USERNAME { get; set; }
        public string DEVICEAUTH_BASIC_USERNAME { get; set; }
        public string DEVICEAUTH_OAUTH2_USERNAME { get; set; }

        /// <summary>
        /// Looks up a named identity, trying keys from most to least specific and returning the
        /// first match. For name "X", with AppName "App", and Os and UseServer read as P and S, the
        /// order is "X.P.S", "X.App.P.S", "X.P", "X.App.P", then "X". A platform-and-stack key
        /// therefore wins over one that also names the app.
        /// </summary>
        private string GetIdentityString(string name)
        {
            // A null or empty name is reported to the console and yields null, with no lookup.
            if (string.IsNullOrEmpty(name))
            {
                Console.WriteLine("name is null");
                return null;
            }

            // An empty identity collection skips the search and falls through to the error message
            // and a null result.
            if (CommonConventions.Identities.Any())
            {
                var candidateKeys = new[] {
                                $"{name}.{Os}.{UseServer}",
                                $"{name}.{AppName}.{Os}.{UseServer}",
                                $"{name}.{Os}",
                                $"{name}.{AppName}.{Os}",
                                name
                              };

                foreach (var key in candidateKeys)
                {
                    // ContainsKey comes first so that a missing key moves on to the next candidate
                    // instead of failing in the indexer. The stored value is returned through
                    // ToString.
                    if (CommonConventions.Identities.ContainsKey(key))
                        return CommonConventions.Identities[key].ToString();
                }
            }

            // Callers assign the result directly to a property, so a missing identity shows up
            // later as that property being null.
            Console.WriteLine("!!!!!ERROR!!!!!: no Identity string found for " + name);
            return null;
        }

        /// <summary>
        /// Returns a function instead of a string so that the developer setting is read again on
        /// every call. The stack argument does not affect the result.
        /// </summary>
        public Func<stackTypes, string> HPSMARTCOM_API2_BASEURL
        {
            get
            {
                return
                    (stack) =>
                    {
                        // Without the dev-stack flag, the result is HPC3_API_BASE_URI, which
                        // UpdateDynAddresses sets with a trailing slash, plus "api/2". Before
                        // UpdatePerServer that property is null, and the concatenation gives just
                        // "api/2".
                        if (!_devSettings.IsCustomFeatureEnabled("UseHpsmartDevStack"))
                            return HPC3_API_BASE_URI + "api/2";
                        return "https://api.printhub-dev.example/api/2";
                    };
            }
        }

        /// <summary>
        /// Same decision as the api/2 variant, with "api/3" appended to HPC3_API_BASE_URI or to the
        /// fixed dev host.
        /// </summary>
        public Func<stackTypes, string> HPSMARTCOM_API3_BASEURL
        {
            get
            {
                return
                    (stack) =>
                    {
                        if (!_devSettings.IsCustomFeatureEnabled("UseHpsmartDevStack"))
                            return HPC3_API_BASE_URI + "api/3";
                        return "https://api.printhub-dev.example/api/3";
                    };
            }
        }

        public Func<stackTypes, string> STRATUS_API_URL
        {
            get
            {
                return
                    (stack) =>
                    {
                        return GetStratusServiceUrl(stack, host => $"https://{host}");
                    };
            }
        }

        public Func<stackTypes, string> STRATUS_DEVICE_API_URL
        {
            get
            {
                return
                    (stack) =>
                    {
                        return GetStratusServiceUrl(stack, host => $"https://devices.{host}");
                    };
            }
        }

        /// <summary>
        /// Same host choice, with "/securitymgr" appended after the host.
        /// </summary>
        public Func<stackTypes, string> STRATUS_SECURITYMGR_API_URL
        {
            get
            {
                return
                    (stack) =>
                    {
                        return GetStratusServiceUrl(stack, host => $"https://{host}/securitymgr");
                    };
            }
        }

        /// <summary>
        /// Same host choice, with "/atlas/v1" appended after the host.
        /// </summary>
        public Func<stackTypes, string> STRATUS_ATLAS_API_URL
        {
            get
            {
                return
                    (stack) =>
                    {
                        return GetStratusServiceUrl(stack, host => $"https://{host}/atlas/v1");
                    };
            }
        }

        /// <summary>
        /// Shared by the four Stratus functions. The formatter receives a bare host and adds the
        /// scheme and any prefix or path.
        /// </summary>
        private string GetStratusServiceUrl(stackTypes stack, Func<string, string> formatter)
        {
            var accessUrl = GetStratusAccessUrl();
            // The formatter runs on the logon host only when one was found. Otherwise url stays
            // null and the fallback below is used.
            var url = (accessUrl != null) ? formatter(accessUrl) : null;

            if (url != null) // Take from Stratus Device
            {
                return url;
            }

            if (stack == stackTypes.eStackOverrideDefault)
            {
                stack = UseServer;
            }

            return formatter(STRATUS_BASEURL);
        }

        /// <summary>
        /// Returns only the host part of the active logon access URL, or null if there is no
        /// instance, the URL is empty, or it is not absolute. A relative value fails TryCreate with
        /// UriKind.Absolute and also gives null.
        /// </summary>
        private string GetStratusAccessUrl()
        {
            Uri uri;
            if (!string.IsNullOrEmpty(LogonServiceActive.Instance?.AccessUrl) && Uri.TryCreate(LogonServiceActive.Instance?.AccessUrl, UriKind.Absolute, out uri))
            {
                return uri.Host;
            }
            return null;
        }




        /// <summary>
        /// Null until the first Init call. Later Init calls keep the same instance.
        /// </summary>
        public static CommonConventionsPerServer Singleton { get; private set; }

        /// <summary>
        /// The first call validates both arguments and builds the instance. Later calls skip that
        /// block, so they ignore devSettings and systemInfo even when null, and only update
        /// DisableLogoutUi. The new logout setting reaches HPID_LOGOUT_URL only at the next
        /// UpdatePerServer.
        /// </summary>
        public static void Init(IDeveloperSettings devSettings, ISystemInfo systemInfo, Boolean disableLogoutUi = false)
        {
            if (Singleton == null)
            {
                // Both checks run before construction, so a failed first call leaves Singleton
                // null and a later Init can try again.
                if (devSettings == null)
                    throw new NullReferenceException("devSettings");
                if (systemInfo == null)
                    throw new NullReferenceException("systemInfo");

                Singleton = new CommonConventionsPerServer(devSettings);

                // Apply build time variables
                Singleton.Os = systemInfo.GetPlatform();
                Singleton.AppName = systemInfo.GetAppName()?.Replace(" ", "");
                Singleton.AppDisplayName = systemInfo.GetAppName();
                // Only the exact region string "CN" selects the within-China block. Anything else,
                // including null, selects the outside block.
                Singleton.iRegion = (systemInfo.GetCurrentRegion() == "CN") ? (Int32)RegionType.eWithinChina : (Int32)RegionType.eOutsideChina;
            }

            // Runs on every Init call, not just the first.
            Singleton.DisableLogoutUi = disableLogoutUi;
        }

        /// <summary>
        /// Private, so Init is the only way to build an instance.
        /// </summary>
        private CommonConventionsPerServer(IDeveloperSettings devSettings)
        {
            _devSettings = devSettings;
            _httpProvider = null;
            // The dictionary reference cannot be replaced, since the property is get-only, but its
            // entries can be changed by any holder of the instance.
            ServiceLookup = new Dictionary<string, string>();
        }

        /// <summary>
        /// True only when UpdatePerServer has resolved the stack to production. Before that call
        /// UseServer holds its default value.
        /// </summary>
        public Boolean InProduction
        {
            get
            {
                return (UseServer == stackTypes.eStackOverrideProduction);
            }
        }

        /// <summary>
        /// Set only by UpdatePerServer, which maps the developer default setting to pie.
        /// </summary>
        public stackTypes UseServer { get; private set; }

        public Dictionary<string, string> ServiceLookup { get; }

        /// <summary>
        /// Replaces the stored provider reference, and passing null clears it.
        /// </summary>
        public void SetHttpProvider(IHttpProvider httpProvider)
        {
            _httpProvider = httpProvider;
        }

        /// <summary>
        /// Read by UpdatePerServer to choose between the two logout URL forms for the stage/pie and
        /// production stacks.
        /// </summary>
        public Boolean DisableLogoutUi { get; set; }

        /// <summary>
        /// Derives the stack-dependent portal, help and API URLs from one URLBases row. Without the
        /// new shell flag, base B gives an account base of B + "ucde" and a gateway base of B +
        /// "gateway/", with no query suffix. The other columns of the same row then feed the API
        /// and OSS-based properties.
        /// </summary>
        private void UpdateDynAddresses(Int32 iServer)
        {
            String hpsmartServiceBase = URLBases[iRegion, iServer, iHPSmart];
            String jshellServiceBase = hpsmartServiceBase;
            String accountServiceBase = hpsmartServiceBase + "ucde";
            String jshellGatewayBase = hpsmartServiceBase + "gateway/";
            String shellstateGatewayParam = "";

            // The flag check is guarded against a null _devSettings, although Init never
            // constructs with one.
            if (_devSettings != null && _devSettings.IsCustomFeatureEnabled("UseNewJShellStacks"))
            {
                // The dev-stack flag takes priority and picks the dev shell host for every stack,
                // production included.
                if (_devSettings.IsCustomFeatureEnabled("UseNewJShellDevStack"))
                {
                    jshellServiceBase = "https://consumer.dev.portalshell.example/";
                }
                else
                {
                    // Stage and pie get their own fixed shell hosts, while production keeps the
                    // table base unchanged.
                    switch (iServer)
                    {
                        case iStage:
                            jshellServiceBase = "https://consumer.stage.portalshell.example/";
                            break;
                        case iPie:
                            jshellServiceBase = "https://consumer.pie.portalshell.example/";
                            break;
                        default:
                            jshellServiceBase = hpsmartServiceBase;
                            break;
                    }
                    
                }

                // With the new shell stacks, the account and gateway bases both become the shell
                // host. The gateway pages get "?shellState=gateway" appended, because the gateway
                // path is no longer in the URL.
                accountServiceBase = jshellServiceBase;
                jshellGatewayBase = jshellServiceBase;
                shellstateGatewayParam = "?shellState=gateway";
            }
                
            // Some of these contain "{0}" placeholders, for the cloud id in my-printers and the
            // value in smart-security, which callers fill with string.Format.
            HP_ACCOUNT_DASHBOARD_URL = accountServiceBase;
            HP_SMART_NOTIFICATIONS_ACCOUNT_URL = accountServiceBase + "/account-details/view-notifications?subtype=account";
            HP_SMART_NOTIFICATIONS_SUPPLIES_URL = accountServiceBase + "/account-details/view-notifications?subtype=supplies";
            HPC3_DELETE_ACCOUNT_BASE_URL = accountServiceBase + "/account-details/delete-account";
            HP_ACCOUNT_MYPRINTERS_URL = accountServiceBase + "/my-printers?removePrinterCloudId={0}";
            HP_SMART_SECURITY_URL = jshellGatewayBase + "services/smart-security/{0}" + shellstateGatewayParam;
            HP_SMART_PRINTONTHEGO_PRINTERS_URL = jshellGatewayBase + "services/print-on-the-go/printers" + shellstateGatewayParam;
            HP_SMART_PRINTONTHEGO_JOBQUEUE_URL = jshellGatewayBase + "services/print-on-the-go/jobQueue" + shellstateGatewayParam;

            PRIVACY_SETTINGS_URL = jshellGatewayBase + "account-details/privacy-settings" + shellstateGatewayParam;
            NOTIFICATION_SETTINGS_URL = jshellGatewayBase + "account-details/notification-settings" + shellstateGatewayParam;
            SECURITY_SETTINGS_URL = jshellGatewayBase + "account-details/security-settings" + shellstateGatewayParam;
            POTG_AWARENESS_URL = jshellGatewayBase + "services/print-on-the-go/pa_valueprop_p1" + shellstateGatewayParam;

            // Both help URLs carry two placeholders, {0} and {1}, that callers must format before
            // use.
            HP_HELP_CENTER_BASE_URI = hpsmartServiceBase + "{0}/{1}/in-app-help/desktop";
            HP_HELP_CENTER_SCAN_HP_SMART_URI =  hpsmartServiceBase + "{0}/{1}/in-app-help/desktop/scanning-from-the-app";

            // Keeps the value non-null for the Func properties that append "api/2" or "api/3" to
            // the related API base.
            HPC3_BASE_URI = hpsmartServiceBase ?? ""; // OD specific. Hosts the open-data enabler.

            QUICK_REFERENCE_LINK_URL = hpsmartServiceBase + "essentials?sku=";

            // The same local is reused for the second column, so everything below takes the API
            // base of the same region and stack.
            hpsmartServiceBase = URLBases[iRegion, iServer, iAPIHPSmart];
            HPC3_API_BASE_URI = hpsmartServiceBase ?? ""; // OD specific. Hosts the open-data enabler.
            HELP_CENTER_INTEGRATE_URL = hpsmartServiceBase + "api/1/integrate";
            APP_UPDATE_BASEURL = hpsmartServiceBase + "api/1/";

            // Reused again for the third column, which builds OWS_ROOT.
            hpsmartServiceBase = URLBases[iRegion, iServer, iOSSHPConnected];

            OWS_ROOT = hpsmartServiceBase + "oss/";
        }

        /// <summary>
        /// Must run after Init, because it relies on Os, AppName and iRegion. The order matters:
        /// UseServer is resolved first because every identity key includes it. Then identities,
        /// platform values and stack URLs are set, the stage/pie shared block runs, and the two
        /// notification-hub maps are rebuilt from the final paths. Only the stage, pie and
        /// production stacks get URL assignments.
        /// </summary>
        public void UpdatePerServer()
        {
            // Developer "default" means pie here, so a plain build targets pie unless a stack is
            // chosen explicitly.
            if (_devSettings.StackSetting == stackTypes.eStackOverrideDefault)
            {
                UseServer = stackTypes.eStackOverridePie; // Default to Pie
            }
            else
            {
                UseServer = _devSettings.StackSetting;
            }

            // These lookups run after UseServer is set, because GetIdentityString builds its most
            // specific keys from it.
            HPSMARTCOM_CLIENT_ID = GetIdentityString("HPSMARTCOM_CLIENT_ID");
            HPSMARTCOM_CLIENT_SECRET = GetIdentityString("HPSMARTCOM_CLIENT_SECRET");

            MNSAPI_CLIENTID_EC = GetIdentityString("MNSAPI_CLIENTID_EC");
            MNSAPI_CLIENTID = GetIdentityString("MNSAPI_CLIENTID");

            // The tenancy-specific identity entries fill the plain client id and secret
            // properties.
            HPC_CLIENT_ID = GetIdentityString("HPC_CLIENT_ID_WITH_TENANCY");
            HPC_CLIENT_SECRET = GetIdentityString("HPC_CLIENT_SECRET_WITH_TENANCY");

            HPC_COPTOR_CONFIGID = GetIdentityString("HPC_COPTOR_CONFIGID");
            HPC_COPTOR_CLIENT_ID = GetIdentityString("HPC_COPTOR_CLIENT_ID");
            HPC_COPTOR_CLIENT_SECRET = GetIdentityString("HPC_COPTOR_CLIENT_SECRET");


            MOSAIC_CLIENT_ID = GetIdentityString("MOSAIC_CLIENT_ID");
            MOSAIC_CLIENT_SECRET = GetIdentityString("MOSAIC_CLIENT_SECRET");

            DEVICELOOKUP_CLIENT_ID = GetIdentityString("DEVICELOOKUP_CLIENT_ID");
            DEVICELOOKUP_CLIENT_SECRET = GetIdentityString("DEVICELOOKUP_CLIENT_SECRET");

            DDS_XAPIKEY = GetIdentityString("DDS_XAPIKEY");

            SERVICE_REPO_CLIENT_ID = GetIdentityString("SERVICE_REPO_CLIENT_ID");

            DATAVALVE_CLIENT_ID = GetIdentityString("DATAVALVE_CLIENT_ID");

            POG_DATAVALVE_CLIENT_ID = GetIdentityString("POG_DATAVALVE_CLIENT_ID");
            POG_DATAINGRESS_CLIENT_ID = GetIdentityString("POG_DATAINGRESS_CLIENT_ID");
            POG_CLIENT_BASIC_AUTH_TEXT = GetIdentityString("POG_CLIENT_BASIC_AUTH_TEXT");
            POG_CLIENT_BASIC_AUTH_KEY = GetIdentityString("POG_CLIENT_BASIC_AUTH_KEY");
            POG_ROAM_APIKEY = GetIdentityString("POG_ROAM_APIKEY");

            JARVIS_TM_CLIENT_ID = GetIdentityString("JARVIS_TM_CLIENT_ID");

            AZURE_CRASH_BLOB_KEY = GetIdentityString("AZURE_CRASH_BLOB_KEY");
            AZURE_NH_CONN_STR = GetIdentityString("AZURE_NH_CONN_STR");
            AZURE_APPCONFIG_CONN_STR = GetIdentityString("AZURE_APPCONFIG_CONN_STR");

            GOOGLE_CLIENT_ID = GetIdentityString("GOOGLE_CLIENT_ID");
            GOOGLE_CLIENT_SECRET = GetIdentityString("GOOGLE_CLIENT_SECRET");
            GOOGLE_REDIRECTURI = GetIdentityString("GOOGLE_REDIRECTURI");

            AZURE_APPCONFIG_CONN_STR = GetIdentityString("AZURE_APPCONFIG_CONN_STR");

            // The same fixed value on every platform and stack.
            TENZING_ORIGINATOR_ORIGINATEDFROM = "TextFile";

            BRANCH_CLIENT_ID = GetIdentityString("BRANCH_CLIENT_ID");
            BRANCH_CLIENT_SECRET = GetIdentityString("BRANCH_CLIENT_SECRET");

            ONBOARDINGAGENT_CLIENT_ID = GetIdentityString("ONBOARDINGAGENT_CLIENT_ID");

            AZURE_NH_CONN_STR_01 = GetIdentityString("AZURE_NH_CONN_STR_01");
            AZURE_NH_CONN_STR_02 = GetIdentityString("AZURE_NH_CONN_STR_02");
            AZURE_NH_CONN_STR_03 = GetIdentityString("AZURE_NH_CONN_STR_03");
            AZURE_NH_CONN_STR_04 = GetIdentityString("AZURE_NH_CONN_STR_04");

            OWS_CID = GetIdentityString("OWS_CID");
            OWS_CONST = GetIdentityString("OWS_CONST");

            IPPJOB_USERNAME = GetIdentityString("IPPJOB_USERNAME");
            DEVICEAUTH_BASIC_USERNAME = GetIdentityString("DEVICEAUTH_BASIC_USERNAME");
            DEVICEAUTH_OAUTH2_USERNAME = GetIdentityString("DEVICEAUTH_OAUTH2_USERNAME");

            // HP_PLATFORM_MAC gets the Mac values. Every other platform gets the values in the
            // else branch.
            if (Os == HP_Platform.HP_PLATFORM_MAC)
            {
                TENZING_ORIGINATOR = "com.hp.personalization.service.smarttask.resource.originatorDetail.type.desktop.platform.mac.version.1";
                SOFTFAX_REDIRECT_URL = "hpsmart://softfax/";
                HELPCENTER_REDIRECT_URL = "hpsmart-mac://callback/";

                // Jump ids are opaque strings passed unchanged to the notification service.
                MNSAPI_JUMPID_TILE = "in_r11549_ii2_machpsmart_tile_042919";
                MNSAPI_JUMPID_PRINTER_STATUS = "in_r11549_ii2_machpsmart_printerstatus_042919";
                MNSAPI_JUMPID_SUPPORTED_SUPPLIES_PST = "in_r11549_ii2_machpsmart_supplystatus-pst_042919";
                MNSAPI_JUMPID_SUPPORTED_SUPPLIES_CAR = "in_r11549_ii2_machpsmart_supplystatus-car_042919";
                MNSAPI_JUMPID_SUPPORTED_SUPPLIES_ACT = "in_r11549_ii2_machpsmart_supplystatus-act_042919"; // THERE IS NO ACTIVATION TO SHOW.
                MNSAPI_JUMPID_SUPPLIES_TOAST = "";  // THERE IS NO POP-UP SUPPPORT
                MNS_CALLBACK_URL = "hpsmartmac://callback";
            }
            else
            {
                // Non-Mac branch. Redirect and callback schemes differ from the Mac ones, while
                // SOFTFAX_REDIRECT_URL is the same.
                TENZING_ORIGINATOR = "com.hp.personalization.service.smarttask.resource.originatorDetail.type.desktop.platform.windows.version.1";
                SOFTFAX_REDIRECT_URL = "hpsmart://softfax/";
                HELPCENTER_REDIRECT_URL = "hpsmart-win://callback/";

                MNSAPI_JUMPID_TILE = "in_r11549_ii2_winhpsmart_tile_042919";
                MNSAPI_JUMPID_PRINTER_STATUS = "in_r11549_ii2_winhpsmart_printerstatus_042919";
                MNSAPI_JUMPID_SUPPORTED_SUPPLIES_PST = "in_r11549_ii2_winhpsmart_supplystatus-pst_042919";
                MNSAPI_JUMPID_SUPPORTED_SUPPLIES_CAR = "in_r11549_ii2_winhpsmart_supplystatus-car_042919";
                MNSAPI_JUMPID_SUPPORTED_SUPPLIES_ACT = "in_r11549_ii2_winhpsmart_supplystatus-car_042919"; // THERE IS NO ACTIVATION TO SHOW.
                // Only the non-Mac branch has a non-empty toast jump id.
                MNSAPI_JUMPID_SUPPLIES_TOAST = "in_r11549_ii2_winhpsmart_toast_080619";
                MNS_CALLBACK_URL = "hpsmartwin://callback";
            }

            // Stage branch. UpdateDynAddresses runs first for the stage table row, and then the
            // fixed stage endpoints are assigned.
            if (UseServer == stackTypes.eStackOverrideStage)
            {
                UpdateDynAddresses(iStage);

                MOSAIC_SERVICE_URL = "https://mosaic-stage.oobe.example";
                AUTHZ_BASE_URL = "https://stage.authz.wpp.example/";
                AUTHZ_BROWSERAUTH_LANDINGPAGE_URL = "https://printhub-stage.example/app/auth-callback/";

                PLATFORM_ACCT_MGMT_BASE_URL = "https://pam-stage1.connectedsvc-stage.example/";
                INSTANT_INK_BASE_URL = "https://instantink-stage1.connectedsvc-stage.example/";
                HPCONNECTED_BASE_URL = "https://portal-stage1.connectedsvc-stage.example/";
                AVATAR_DEVICECLAIM_URL = "https://deviceclaim.stage.avatar.example/dcs-api/";
                AZURE_NH_HUB_PATH = "hpsmart.nh.stage";
                AZURE_NH_HUB_PATH_01 = "hpsmart.nh.stage.01";
                AZURE_NH_HUB_PATH_02 = "hpsmart.nh.stage.02";
                AZURE_NH_HUB_PATH_03 = "hpsmart.nh.stage.03";
                AZURE_NH_HUB_PATH_04 = "hpsmart.nh.stage.04";
                AZURE_NH_HUB_NS = "hpsmart-nh-ns";
                AZURE_NH_HUB_NS_01 = "hpsmart-nh-ns-01";
                AZURE_NH_HUB_NS_02 = "hpsmart-nh-ns-02";
                AZURE_NH_HUB_NS_03 = "hpsmart-nh-ns-03";
                AZURE_NH_HUB_NS_04 = "hpsmart-nh-ns-04";

                SMB_PORTAL_URL = "https://smb.stage.portalshell.example/";
                STRATUS_BASEURL = "stage-us1.api.cloudsvc.example";
                SERVICEDISCOVERY_URL = "https://stage.servicediscovery.example/servicediscovery/v1";
                AVATAR_SESSIONSVC_URL = "https://sessionsvcgateway.stage.avatar.example/sessionservice/";
                JEES_BASE_URL = "https://jees-stage.jobsvc.example/tenzing/";
                VAULT_BASE_URL = "https://dvs-stage.vaultsvc.example/vault/v1";
                JSS_BASE_URL = "https://jss-stage.jobsvc.example/jobstatus/";
                JSS_FILE_STATUS_BASE_URL = "https://jss-stage.jobsvc.example/filestatus/";
                JSS_MESSAGE_HUB_URL = "https://stage-us1.api.cloudsvc.example/atlas";
                ATLAS_API_MESSAGECOUNT_URL = "https://stage-us1.api.cloudsvc.example/atlas/v2/me/messagecount?subtype=textfiles";
                EDS_SERVER_URL = "https://entitydiscovery.stage.avatar.example/avatar/";
                IOT_SERVER_URL = "https://deviceregistration.stage.avatar.example/iot/";
                CHATBOT_BASE_URL = "https://virtualagent-dev.supportcloud.example/";
                SFS_BASE_URL = "https://diag.supportsite.example/ediags/solutions/document";
                KaaS_BASE_URL = "https://kaas.supportcloud.example/PROD/v2/redirectapi";
                SOFTFAX_SESSION_URL = "https://sws.stage.jobsvc.example/sws/api/";


                MNSAPI_URL = "https://stg.notifysvc.example/mns/api";
                CLOUDDEVICE_API_URL = "https://stage-devices.api.avatar.example/";
                ROAM_URL = "https://api-staging.ogre.roamsvc.example/";
                ROAM_API_OPITIMIZED_CON_URL = "https://api-staging.ogre.roamsvc.example/api";
                STRATUS_DEVICE_PLS_BASEURL = "https://devices.stage-us1.api.cloudsvc.example";

                MESSAGE_HUB_URL = "https://stage-us1.api.cloudsvc.example/messagehub";
                // Both static-page URLs carry placeholders ({0}, or {0} and {1}) that callers fill
                // with string.Format.
                IRIS_URL = "https://static.printhub.example/jarvis/react-firmware-update-controller-stg/latest/index.html?appInstanceId={0}";
                BOOTSTRAP_URL = "https://static.printhub.example/jarvis/react-oobe-bootstrap-controller-stg/latest/index.html?odId={0}&appInstanceId={1}";

                // The shortcuts URLs carry format placeholders, and the main and settings forms
                // take a whole query fragment as {0}.
                SHORTCUTS_SESSION_URL = @"https://assets.printhub-stage.example/shortcuts/?deviceUuid={0}&appInstanceId={1}";
                SHORTCUTS_MAIN_URL = @"https://assets.printhub-stage.example/shortcuts/management/?{0}&appInstanceId={1}";
                SHORTCUTS_FLYOUT_URL = @"https://assets.printhub-stage.example/shortcuts/management/flyout?appInstanceId={0}";
                // Five placeholders, in order: app instance id, property, location, locale and
                // background color.
                CEC_URL = "https://cec.printhub-stage.example/1?appInstanceId={0}&property={1}&location={2}&locale={3}&bgColor={4}";
                CEC_BASE_URL = "https://cec.printhub-stage.example/1/";
                SHORTCUTS_SETTINGS_URL = @"https://assets.printhub-stage.example/shortcuts/management/printer_settings/?{0}&appInstanceId={1}";
            }
            else if (UseServer == stackTypes.eStackOverridePie)
            {
                // Pie branch. The table's pie row feeds UpdateDynAddresses, and the remaining pie
                // endpoints follow. The identity and redirect values come from the shared block
                // below.
                UpdateDynAddresses(iPie);

                MOSAIC_SERVICE_URL = "https://mosaic-pie.oobe.example";
                AUTHZ_BASE_URL = "https://pie.authz.wpp.example/";
                AUTHZ_BROWSERAUTH_LANDINGPAGE_URL = "https://printhub-pie.example/app/auth-callback/";
                PLATFORM_ACCT_MGMT_BASE_URL = "https://pam-pie1.connectedsvc-pie.example/";
                INSTANT_INK_BASE_URL = "https://instantink-pie1.connectedsvc-pie.example/";
                AZURE_NH_HUB_PATH = "hpsmart.nh.pie";
                AZURE_NH_HUB_PATH_01 = "hpsmart.nh.pie.01";
                AZURE_NH_HUB_PATH_02 = "hpsmart.nh.pie.02";
                AZURE_NH_HUB_PATH_03 = "hpsmart.nh.pie.03";
                AZURE_NH_HUB_PATH_04 = "hpsmart.nh.pie.04";
                AZURE_NH_HUB_NS = "hpsmart-nh-ns";
                AZURE_NH_HUB_NS_01 = "hpsmart-nh-ns-01";
                AZURE_NH_HUB_NS_02 = "hpsmart-nh-ns-02";
                AZURE_NH_HUB_NS_03 = "hpsmart-nh-ns-03";
                AZURE_NH_HUB_NS_04 = "hpsmart-nh-ns-04";
                HPCONNECTED_BASE_URL = "https://portal-pie1.connectedsvc-pie.example/";

                SMB_PORTAL_URL = "https://smb.pie.portalshell.example/";
                // Bare host for the Stratus functions, as in the other stacks.
                STRATUS_BASEURL = "pie-us1.api.cloudsvc.example";
                SERVICEDISCOVERY_URL = "https://pie.servicediscovery.example/servicediscovery/v1";
                AVATAR_DEVICECLAIM_URL = "https://deviceclaim.pie.avatar.example/dcs-api/";
                AVATAR_SESSIONSVC_URL = "https://sessionsvcgateway.pie.avatar.example/sessionservice/";
                JEES_BASE_URL = "https://jees-pie.jobsvc.example/tenzing/";
                VAULT_BASE_URL = "https://dvs-pie.vaultsvc.example/vault/v1";
                JSS_BASE_URL = "https://jss-pie.jobsvc.example/jobstatus/";
                JSS_FILE_STATUS_BASE_URL = "https://jss-pie.jobsvc.example/filestatus/";
                JSS_MESSAGE_HUB_URL = "https://pie-us1.api.cloudsvc.example/atlas";
                // A verbatim string, so the value is used exactly as written between the quotes.
                ATLAS_API_MESSAGECOUNT_URL = @" https://pie-us1.api.cloudsvc.example/atlas/v2/me/messagecount?subtype=textfiles";
                EDS_SERVER_URL = "https://entitydiscovery.pie.avatar.example/avatar/";
                IOT_SERVER_URL = "https://deviceregistration.pie.avatar.example/iot/";
                SOFTFAX_SESSION_URL = "https://sws.pie.jobsvc.example/sws/api/";

                MNSAPI_URL = "https://itg.notifysvc.example/mns/api";
                CLOUDDEVICE_API_URL = "https://pie-us.devices.api.avatar.example/";
                ROAM_URL = "https://api-dev.goblin.roamsvc.example/";
                ROAM_API_OPITIMIZED_CON_URL = "https://api-dev.goblin.roamsvc.example/api";

                MESSAGE_HUB_URL = "https://pie-us1.api.cloudsvc.example/messagehub";
                STRATUS_DEVICE_PLS_BASEURL = "https://devices.pie-us.devices.api.avatar.example";

                // Same placeholder layout as the stage shortcut and CEC URLs, on pie hosts.
                SHORTCUTS_SESSION_URL = @"https://assets.printhub-pie.example/shortcuts/?deviceUuid={0}&appInstanceId={1}";
                SHORTCUTS_MAIN_URL = @"https://assets.printhub-pie.example/shortcuts/management/?{0}&appInstanceId={1}";
                SHORTCUTS_FLYOUT_URL = @"https://assets.printhub-pie.example/shortcuts/management/flyout?appInstanceId={0}";
                CEC_URL = "https://cec.printhub-pie.example/1?appInstanceId={0}&property={1}&location={2}&locale={3}&bgColor={4}";
                CEC_BASE_URL = "https://cec.printhub-pie.example/1/";
                SHORTCUTS_SETTINGS_URL = @"https://assets.printhub-pie.example/shortcuts/management/printer_settings/?{0}&appInstanceId={1}";

                IRIS_URL = "https://static.printhub.example/jarvis/react-firmware-update-controller-pie/latest/index.html?appInstanceId={0}";
                BOOTSTRAP_URL = "https://static.printhub.example/jarvis/react-oobe-bootstrap-controller-pie/latest/index.html?odId={0}&appInstanceId={1}";
            }


            // Runs after the stage or pie branch and sets values common to both, so it must stay
            // after the branch-specific blocks.
            if (UseServer == stackTypes.eStackOverrideStage || UseServer == stackTypes.eStackOverridePie)
            {
                HPID_AUTHORIZATION_URL = "https://directory.stg.cd.id.example/directory/v1/oauth/authorize";
                HPID_TOKEN_URL = "https://directory.stg.cd.id.example/directory/v1/oauth/token";

                // DisableLogoutUi is read here, so a change made by a later Init takes effect only
                // when UpdatePerServer runs again.
                if (DisableLogoutUi)
                {
                    HPID_LOGOUT_URL = "https://directory.stg.cd.id.example/directory/v1/oauth/logout?post_logout_redirect_uri=";
                }
                else
                {
                    HPID_LOGOUT_URL = "https://login.stg.cd.id.example/login-ui/logout?post_logout_redirect_uri=";
                }

                // Both redirects start with the same scheme. WEBAUTH_REDIRECT alone is then
                // replaced on Mac.
                WEBAUTH_REDIRECT = "hp-printer-control-app-oauth2://callback/";
                OWS_ACF_REDIRECT = "hp-printer-control-app-oauth2://callback/";
                if (Os == HP_Platform.HP_PLATFORM_MAC)
                {
                    WEBAUTH_REDIRECT = "hp-smart-on-mac-oauth2://callback";
                }

                // Storage file name only, the same as in production.
                HP_PRINT_SAVED_SETTING_STORAGE_FILE = "HPPrintSavedSettings.xml";

                DEVICE_MGMT_BASE_URL = "https://onramp.devpie.eprintsvc.example/eprintcenter/";

                CHATBOT_BASE_URL = "https://virtualagent-dev.supportcloud.example/";
                SFS_BASE_URL = "https://diag.supportsite.example/ediags/solutions/document";
                KaaS_BASE_URL = "https://kaas.supportcloud.example/PROD/v2/redirectapi";

                // T2-45697: Enable Beta flow for Stage (HPC Development cloud) & Pie (HPC Production Cloud)
                ROAM_REGION = "beta";
                
            }
            else if (UseServer == stackTypes.eStackOverrideProduction)
            {
                // Production branch. It runs UpdateDynAddresses for the production row and sets
                // every value here, including the identity and redirect ones that stage and pie
                // take from the shared block.
                UpdateDynAddresses(iProd);

                MOSAIC_SERVICE_URL = "https://mosaic.oobe.example";
                // The non-Mac production redirect differs from the stage/pie one. Mac is
                // overridden just below to the same value as in stage/pie.
                WEBAUTH_REDIRECT = "hp-printer-control-app-windows-oauth2://callback/";
                OWS_ACF_REDIRECT = "hp-printer-control-app-oauth2://callback/";
                HPCONNECTED_BASE_URL = "https://www.connectedsvc.example/";
                // The same DisableLogoutUi choice as in stage/pie, between the production
                // directory and login hosts.
                if (DisableLogoutUi)
                {
                    HPID_LOGOUT_URL = "https://directory.id.example/directory/v1/oauth/logout?post_logout_redirect_uri=";
                }
                else
                {
                    HPID_LOGOUT_URL = "https://login.id.example/login-ui/logout?post_logout_redirect_uri=";
                }
                if (Os == HP_Platform.HP_PLATFORM_MAC)
                {
                    WEBAUTH_REDIRECT = "hp-smart-on-mac-oauth2://callback";
                }
                INSTANT_INK_BASE_URL = "https://instantink.connectedsvc.example/";
                AZURE_NH_HUB_PATH = "hpsmart.nh.prod";
                AZURE_NH_HUB_PATH_01 = "hpsmart.nh.prod.01";
                AZURE_NH_HUB_PATH_02 = "hpsmart.nh.prod.02";
                AZURE_NH_HUB_PATH_03 = "hpsmart.nh.prod.03";
                AZURE_NH_HUB_PATH_04 = "hpsmart.nh.prod.04";
                AZURE_NH_HUB_NS = "hpsmart-nh-ns";
                AZURE_NH_HUB_NS_01 = "hpsmart-nh-ns-01";
                AZURE_NH_HUB_NS_02 = "hpsmart-nh-ns-02";
                AZURE_NH_HUB_NS_03 = "hpsmart-nh-ns-03";
                AZURE_NH_HUB_NS_04 = "hpsmart-nh-ns-04";

                AUTHZ_BASE_URL = "https://authz.wpp.example/";
                AUTHZ_BROWSERAUTH_LANDINGPAGE_URL = "https://printhub.example/app/auth-callback/";
                PLATFORM_ACCT_MGMT_BASE_URL = "https://pam.connectedsvc.example:443/";
                HPID_AUTHORIZATION_URL = "https://directory.id.example/directory/v1/oauth/authorize";
                HPID_TOKEN_URL = "https://directory.id.example/directory/v1/oauth/token";
                // Uses the production row of the table for the current region, so it matches
                // AC_URL_HPSMART.
                SMB_PORTAL_URL = URLBases[iRegion, iProd, iHPSmart];
                // Bare production host for the Stratus functions.
                STRATUS_BASEURL = "us1.api.cloudsvc.example";
                AVATAR_DEVICECLAIM_URL = "https://deviceclaim.avatar.example/dcs-api/";
                AVATAR_SESSIONSVC_URL = "https://sessionsvcgateway.avatar.example/sessionservice/";
                EDS_SERVER_URL = "https://entitydiscovery.avatar.example/avatar/";
                IOT_SERVER_URL = "https://deviceregistration.avatar.example/iot/";
                DEVICE_MGMT_BASE_URL = "https://onramp.eprintsvc.example:443/eprintcenter/";
                SERVICEDISCOVERY_URL = "https://core.servicediscovery.example/servicediscovery/v1";
                JEES_BASE_URL = "https://jees.jobsvc.example/tenzing/";
                VAULT_BASE_URL = "https://dvs.vaultsvc.example/vault/v1";
                JSS_BASE_URL = "https://jss.jobsvc.example/jobstatus/";
                JSS_FILE_STATUS_BASE_URL = "https://jss.jobsvc.example/filestatus/";
                JSS_MESSAGE_HUB_URL = "https://us1.api.cloudsvc.example/atlas";
                ATLAS_API_MESSAGECOUNT_URL = "https://us1.api.cloudsvc.example/atlas/v2/me/messagecount?subtype=textfiles";
                HP_PRINT_SAVED_SETTING_STORAGE_FILE = "HPPrintSavedSettings.xml";
                CHATBOT_BASE_URL = "https://virtualagent.supportcloud.example/";
                SFS_BASE_URL = "https://www.supportsite.example/embed/sfs/doc";
                KaaS_BASE_URL = "https://kaas.supportcloud.example/PROD/v2/redirectapi";

                MNSAPI_URL = "https://notifysvc.example/mns/api";
                SOFTFAX_SESSION_URL = "https://sws.jobsvc.example/sws/api/";
                CLOUDDEVICE_API_URL = "https://devices.api.avatar.example/";
                ROAM_URL = "https://roam.api.roamsvc.example/";
                ROAM_REGION = "us-east-1";
                ROAM_API_OPITIMIZED_CON_URL = "https://roam.api.roamsvc.example/api";
                MESSAGE_HUB_URL = "https://us1.api.cloudsvc.example/messagehub";
                STRATUS_DEVICE_PLS_BASEURL = "https://devices.us1.api.cloudsvc.example";

                SHORTCUTS_SESSION_URL = @"https://assets.printhub.example/shortcuts/?deviceUuid={0}&appInstanceId={1}";
                SHORTCUTS_MAIN_URL = @"https://assets.printhub.example/shortcuts/management/?{0}&appInstanceId={1}";
                SHORTCUTS_FLYOUT_URL = @"https://assets.printhub.example/shortcuts/management/flyout?appInstanceId={0}";
                CEC_URL = "https://cec.printhub.example/1?appInstanceId={0}&property={1}&location={2}&locale={3}&bgColor={4}";
                CEC_BASE_URL = "https://cec.printhub.example/1/";
                SHORTCUTS_SETTINGS_URL = @"https://assets.printhub.example/shortcuts/management/printer_settings/?{0}&appInstanceId={1}";
                IRIS_URL = "https://static.printhub.example/jarvis/react-firmware-update-controller-pro/latest/index.html?appInstanceId={0}";
                BOOTSTRAP_URL = "https://static.printhub.example/jarvis/react-oobe-bootstrap-controller-pro/latest/index.html?odId={0}&appInstanceId={1}";
            }

            // Version strings by platform only, applied after every stack branch. Mac uses a
            // separate number range from other platforms.
            if (Os == HP_Platform.HP_PLATFORM_MAC)
            {
                LATEST_OPTIN_VERSION_NUMBER = "5.5";
                LATEST_WELCOMEPAGE_VERSION_NUMBER = "12.8";
                LATEST_GRANDFATHERED_VERSION_NUMBER = "5.0"; // 5.0 not specified in  JIRA-23995; keep as is
            }
            else
            {
                LATEST_OPTIN_VERSION_NUMBER = "120.1";
                LATEST_WELCOMEPAGE_VERSION_NUMBER = "128.1";
                LATEST_GRANDFATHERED_VERSION_NUMBER = "115.1";
            }

            // Create Azure NotificationHubs packet partition id to connection string dict
            AZURE_NH_HUB_MAP = new Dictionary<string, string> {
                                   { AZURE_NH_HUB_PATH_01, AZURE_NH_CONN_STR_01 },
                                   { AZURE_NH_HUB_PATH_02, AZURE_NH_CONN_STR_02 },
                                   { AZURE_NH_HUB_PATH_03, AZURE_NH_CONN_STR_03 },
                                   { AZURE_NH_HUB_PATH_04, AZURE_NH_CONN_STR_04 },
                               };

            // Create Azure NotificationHubs packet partition id to namespace dict
            AZURE_NH_HUB_NS_MAP = new Dictionary<string, string> {
                                    { AZURE_NH_HUB_PATH, AZURE_NH_HUB_NS },
                                    { AZURE_NH_HUB_PATH_01, AZURE_NH_HUB_NS_01 },
                                    { AZURE_NH_HUB_PATH_02, AZURE_NH_HUB_NS_02 },
                                    { AZURE_NH_HUB_PATH_03, AZURE_NH_HUB_NS_03 },
                                    { AZURE_NH_HUB_PATH_04, AZURE_NH_HUB_NS_04 },
                                };
        }

        /// <summary>
        /// Builds a dictionary with deepLink, an 8-character random state and appName, then merges
        /// in extraParams. It serializes the result to JSON and base64url-encodes it. Any exception
        /// is logged and turned into a null return, so callers must handle null.
        /// </summary>
        public String GenerateLandingPageState(Dictionary<String, String> extraParams = null)
        {
            try
            {
                // A Guid's default string begins with 8 hex digits before the first hyphen, so
                // Substring(0, 8) gives a random token of 8 hex characters.
                var stateObj = new Dictionary<String, String> {
                    { "deepLink", CommonConventions.HPID_OC_BROWSERAUTH_REDIRECT_URL},
                    { "state", Guid.NewGuid().ToString().Substring(0, 8) },
                    { "appName", AppDisplayName}
                };

                if (extraParams != null)
                {
                    // A null extraParams adds nothing. Otherwise every pair is copied in.
                    foreach (var param in extraParams)
                    {
                        // The indexer overwrites existing keys instead of throwing, so passing
                        // "state" or "appName" in extraParams replaces the built-in value.
                        stateObj[param.Key] = param.Value;
                    }
                }

                var stateObjJson = Newtonsoft.Json.JsonConvert.SerializeObject(stateObj);
                // Base64url avoids '+', '/' and padding, so the state can go into a URL query
                // without extra escaping.
                return Microsoft.IdentityModel.Tokens.Base64UrlEncoder.Encode(stateObjJson);
            }
            catch (Exception ex)
            {
                // If no log helper instance exists, the exception is dropped silently and null is
                // still returned.
                LogHelperSingleton.Instance?.LogException(string.Empty, ex);
                return null;
            }
        }

        /// <summary>
        /// Reverses GenerateLandingPageState: base64url-decodes, parses the JSON as an object and
        /// converts it to a dictionary of objects. Null, bad base64 or invalid JSON raise an
        /// exception that is logged, and the method returns null. Values come back typed as Object,
        /// so callers convert them, for example to string.
        /// </summary>
        public static Dictionary<String, Object> ExtractParamsFromLandingPageState(String encodedState)
        {
            try
            {
                var decodedState = Microsoft.IdentityModel.Tokens.Base64UrlEncoder.Decode(encodedState);
                return JsonConvert.DeserializeObject<JObject>(decodedState).ToObject<Dictionary<string, Object>>();
            }
            catch (Exception ex)
            {
                LogHelperSingleton.Instance?.LogException(string.Empty, ex);
                return null;
            }
        }
    }
}
