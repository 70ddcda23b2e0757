/*
 * Finds an enabled WinUSB interface that matches a fixed vendor id and a caller-supplied hex
 * product id, then opens it as a UsbDevice. The asynchronous device query runs synchronously, so
 * callers get the device directly.
 */
using Hp.Bridge.Logging;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Windows.Devices.Enumeration;
using Windows.Devices.Usb;

namespace HPUIODataProvider
{
    class UsbDeviceProvider
    {
        private static DiagnosticsEventSource logger = DiagnosticsEventSource.Log;
        internal static UsbDevice GetWinUsbDevice(string pid)
        {
            // The hex product id is converted to decimal because the query compares decimal
            // values, so "0A" becomes "10"; non-hex input throws here, before the try block.
            string decimalPid = int.Parse(pid, NumberStyles.HexNumber).ToString();

            logger.Info("pid=" + decimalPid);
            UsbDevice device = null;
            string HPVID = "1008";  //hpv id in DECIMAL
            try
            {
                // Wait blocks the calling thread until the lookup and open finish.
                Task.Run(async () =>
                {
                    var selectorString = "System.Devices.InterfaceEnabled:= System.StructuredQueryType.Boolean#True AND System.DeviceInterface.WinUsb.UsbVendorId:=" + HPVID + " AND System.DeviceInterface.Winusb.UsbProductId:=" + decimalPid;
                    DeviceInformationCollection deviceInformationCollection = await DeviceInformation.FindAllAsync(selectorString);

                    if (deviceInformationCollection != null && deviceInformationCollection.Count > 0)
                    {
                        // When several interfaces match, only the first is opened.
                        DeviceInformation deviceInformation = deviceInformationCollection[0];
                        device = await UsbDevice.FromIdAsync(deviceInformation.Id);
                    }
                }).Wait();
            }
            catch (Exception ex)
            { logger.Error(ex.Message); }
            // Stays null when nothing matches or the lookup threw and was logged.
            return device;
        }
    }
}
