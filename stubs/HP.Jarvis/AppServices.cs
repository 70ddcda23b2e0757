// Stand-in for the HP Jarvis SDK's app services, the parts the caller hands in or reads: logger (writes to the
// Hp.Bridge.Logging event source), developer settings, system info, HTTP, sign-in (the signed-in user is whatever
// the caller's own SetUser call sets), storage, device services, the portal's PaaS order and the common conventions.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Hp.Bridge.Logging;
using HP.Jarvis.DeviceSvcs.HpConnected;

namespace HP.Jarvis.Logger
{
    public enum LogLevel { verbose, debug, exhaustive }

    public interface ILogHelper
    {
        void LogEnter(string message = null);
        void LogEnter(Func<string> message);
        void LogExit(string message = null);
        void LogExit(Func<string> message);
        void LogInfo(LogLevel level, string message);
        void LogInfo(LogLevel level, Func<string> message);
        void LogError(string message, bool report = false);
        void LogError(Func<string> message);
        void LogException(string message, Exception ex);
        void LogException(Func<string> message, Exception ex);
    }

    public class LogHelperSingleton : ILogHelper
    {
        public static ILogHelper Instance { get; } = new LogHelperSingleton();

        public void LogEnter(string message = null) { DiagnosticsEventSource.Log.Info("Enter " + message); }
        public void LogEnter(Func<string> message) { LogEnter(message()); }
        public void LogExit(string message = null) { DiagnosticsEventSource.Log.Info("Exit " + message); }
        public void LogExit(Func<string> message) { LogExit(message()); }
        public void LogInfo(LogLevel level, string message) { DiagnosticsEventSource.Log.Info(level + ": " + message); }
        public void LogInfo(LogLevel level, Func<string> message) { LogInfo(level, message()); }
        public void LogError(string message, bool report = false) { DiagnosticsEventSource.Log.Error(message); }
        public void LogError(Func<string> message) { LogError(message()); }
        public void LogException(string message, Exception ex) { LogError(message + " " + ex); }
        public void LogException(Func<string> message, Exception ex) { LogException(message(), ex); }
    }
}

namespace HP.Jarvis.DevSettings
{
    public enum stackTypes { eStackOverrideDefault, eStackOverridePie, eStackOverrideStage, eStackOverrideProduction, prod, ptt }

    public interface IDeveloperSettings
    {
        stackTypes StackSetting { get; }
        bool IsCustomFeatureEnabled(string feature);
    }
}

namespace HP.Jarvis.SysUtils
{
    public enum HP_Platform { HP_PLATFORM_SMART, HP_PLATFORM_MAC }

    public interface ISystemInfo
    {
        HP_Platform GetPlatform();
        string GetAppName();
        string GetCurrentRegion();
    }

    public static class CommonConventions
    {
        // Empty until the caller fills them: "name[.app][.os][.stack]" -> identity string.
        public static Dictionary<string, object> Identities { get; } = new Dictionary<string, object>();
        public static string HPID_OC_BROWSERAUTH_REDIRECT_URL { get; set; }
    }
}

namespace HP.Jarvis.Http
{
    public interface IHttpProvider
    {
    }

    public interface IHttpResponseMessage
    {
        bool IsSuccessStatusCode { get; }
        HttpContent Content { get; }
    }

    // A call's HTTP response, or one standing for a failed call: not a success, no content.
    public class HPHttpResponseMessageFacade : IHttpResponseMessage
    {
        private readonly HttpResponseMessage _response;

        public HPHttpResponseMessageFacade(Exception error) { }

        public HPHttpResponseMessageFacade(HttpResponseMessage response) { _response = response; }

        public bool IsSuccessStatusCode { get { return _response?.IsSuccessStatusCode ?? false; } }
        public HttpContent Content { get { return _response?.Content; } }
    }
}

namespace HP.Jarvis.Auth
{
    public class LoginChangedEventArgs : EventArgs
    {
        public enum LoginChangeType { LOGGED_IN, LOGGED_OUT }

        public LoginChangedEventArgs(LoginChangeType type) { Type = type; }

        public LoginChangeType Type { get; }
    }

    public class LogonServiceActive
    {
        public static LogonServiceActive Instance { get; set; }

        private Dictionary<string, string> _claims = new Dictionary<string, string>();

        public string UserId { get; private set; }
        public string AccessUrl { get; set; }
        public event EventHandler<LoginChangedEventArgs> LoginChangedMessage;

        public string GetAccessTokenClaim(string name)
        {
            return _claims.TryGetValue(name, out var value) ? value : null;
        }

        // The stand-in's sign-in: a user id with its token claims signs in, a null user id signs out.
        public void SetUser(string userId, Dictionary<string, string> claims = null)
        {
            UserId = userId;
            _claims = claims ?? new Dictionary<string, string>();
            LoginChangedMessage?.Invoke(this, new LoginChangedEventArgs(userId != null ? LoginChangedEventArgs.LoginChangeType.LOGGED_IN : LoginChangedEventArgs.LoginChangeType.LOGGED_OUT));
        }
    }
}

namespace HP.Jarvis.Storage
{
    public interface IAppSettings
    {
    }

    public static class StringExtensions
    {
        public static string FirstCharToLower(this string value)
        {
            return string.IsNullOrEmpty(value) ? value : char.ToLowerInvariant(value[0]) + value.Substring(1);
        }
    }
}

namespace HP.Jarvis.DeviceSvcs
{
    public class DeviceDataContract
    {
        public string Uuid { get; set; }
        public string CountryAndRegionName { get; set; }
        public string ProductNumber { get; set; }
        public string FirmwareVersion { get; set; }
    }

    public interface IDeviceManager
    {
        IConnectedService ConnectedService { get; }
    }
}

namespace HP.Jarvis.DeviceSvcs.HpConnected
{
    public interface IConnectedService
    {
        Task<string> InitiateIdentityBootstraping(HP.Jarvis.DeviceSvcs.DeviceDataContract device, string postcard);
    }
}

namespace HP.Jarvis.DeviceSvcs.CdmBaseTypes
{
    public class EventNotification
    {
        public string SubscriptionId { get; set; }
        public List<Event> Events { get; set; }
    }

    public class Event
    {
        public string EventCategory { get; set; }
        public int SequenceNumber { get; set; }
        public object Filter { get; set; }
    }
}

namespace HP.Jarvis.SwaggerSvcs.Portal
{
    public enum PaaSObjectStage { Processed, Shipped }

    public class PaaSObject
    {
        public PaaSObjectStage Stage { get; set; }
        public List<string> Link_names { get; set; }
        public string Uuid { get; set; }
        public string Product_number { get; set; }
        public string Date_of_purchase { get; set; }
        public string Shipping_date { get; set; }
    }
}
