/*
 * Holds the printer state that the rest of the provider shares through static properties: detected
 * protocol type, connection kind, last HTTP status codes, credentials, address or USB identifiers,
 * and USB request success flags. Because everything is static, there is exactly one current device
 * per process. HPDeviceFactory writes IP, PID, Type and IsUsbPrinter, then reads NetResponseCode
 * or IsUsbHttpGetSuccess after each request.
 */
using System;

namespace HPUIODataProvider
{
    public static class HPDevice
    {
        public enum DeviceType
        {
            None,
            LEDM,
            CDM,
            PartialCDM
        }
        /// <summary>
        /// Stays None until a detection call succeeds; a failed detection does not reset it.
        /// </summary>
        static public DeviceType Type { get; set; } = DeviceType.None;


        public enum SelectedPrinterConnectivity
        {
            Network,
            Usb
        }
        /// <summary>
        /// Defaults to Network; only the USB detection path changes it.
        /// </summary>
        static public SelectedPrinterConnectivity PrinterConnectivity { get; set; } = SelectedPrinterConnectivity.Network;

        public static System.Net.HttpStatusCode NetResponseCode { get; set; }

        public static Windows.Web.Http.HttpStatusCode WebResponseCode { get; set; }

        internal static string Token { get; set; }
        internal static string Username { get; set; }
        internal static string Password { get; set; }

        internal static string IP { get; set; }

        internal static string PID { get; set; }

        internal static string VidPid { get; set; }

        internal static string UsbHttpResponseCode { get; set; }

        internal static bool IsUsbHttpGetSuccess { get; set; } = false;

        internal static bool IsUsbHttpPostSuccess { get; set; } = false;

        internal static bool IsUsbHttpPutSuccess { get; set; } = false;

        internal static bool IsUsbPrinter { get; set; } = false;

        internal static bool IsIPv6Address { get; set; } = false;
    }
}
