/*
 * Finds a USB device in the Windows registry and opens a raw stream to it. The device key name
 * must contain the current HPDevice.VidPid, and its Device Parameters must carry REST set to "1".
 * From that entry it builds a device interface path, opens the device overlapped with shared read
 * and write, and wraps the handle in a UsbRawStream. HPDevice.VidPid must be set before
 * OpenConnection is called. Failures reach the caller only as a null stream, because exceptions
 * are caught.
 */
using Hp.Bridge.Logging;
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace HPUIODataProvider.RestUSBCommunication
{
    public class RawUsbConnectionManager
    {
        public UsbRawStream OpenConnection()
        {   
            UsbRawStream stream=null;
            try
            {
                // An empty path means no registry entry matched, so no new device is created here.
                var devicePath = GetDevicePathRest(HPDevice.VidPid);
                if (!string.IsNullOrEmpty(devicePath))
                {
                    _usbDevice = new RawUsbDevice(devicePath);
                }

                if (_usbDevice != null)
                {
                    stream = OpenDeviceStream(_usbDevice);

                    if (stream != null)
                        return stream;

                    // Reached when the handle was invalid; the device is closed so it is not left
                    // open, and null is returned.
                    _usbDevice.CloseDevice();
                }
            }
            catch (Exception)
            {
            }

            return stream;

        }

        private UsbRawStream OpenDeviceStream(IRawUsbDevice usbDevice)
        {
            UsbRawStream stream = null;
            
            // Both device modes are overlapped, and sharing lets other handles read and write the
            // same device.
            usbDevice.OpenDevice(HPUIODataProvider.DeviceMode.Overlapped, HPUIODataProvider.DeviceMode.Overlapped, ShareMode.ShareRead | ShareMode.ShareWrite);
            var handle = usbDevice.Handle;

            // An invalid handle yields null, and OpenConnection then closes the device.
            if (handle.IsInvalid)
            {
                return stream;
            }

            stream = new UsbRawStream(_productId,bWinUsb);
            stream.Open(handle, FileAccess.ReadWrite);

            return stream;
        }


        private IRawUsbDevice _usbDevice;
        private string _productId;
        private bool bWinUsb;

        /// <summary>
        /// Walks USB enum key, then the device key whose name contains vidPid (ignoring case), then
        /// each instance key and its "Device Parameters" subkey. Returns an empty string when the
        /// USB key can't be opened or nothing matches.
        /// </summary>
        private static string GetDevicePathRest(String vidPid)
        {
            string strDevicePath = string.Empty;
            Microsoft.Win32.RegistryKey usbEnumKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");
            if (usbEnumKey == null)
                return string.Empty;    //Error 
            // Search the USB device keys for the one with the REST flag set
            foreach (string sKeyName in usbEnumKey.GetSubKeyNames())
            {
                Microsoft.Win32.RegistryKey deviceKey = usbEnumKey.OpenSubKey(sKeyName);

                // The lowercase comparison lets "_03f0&pid_1234" match a key named
                // "VID_03F0&PID_1234".
                if ((deviceKey != null) && (sKeyName.ToLower().IndexOf(vidPid.ToLower()) != -1))
                {

                    foreach (string sSubKey in deviceKey.GetSubKeyNames())
                    {
                        Microsoft.Win32.RegistryKey instanceKey = deviceKey.OpenSubKey(sSubKey);
                        if (instanceKey != null)
                        {

                            foreach (string key in instanceKey.GetSubKeyNames())
                            {
                                if (key != null)
                                {
                                    if (key == "Device Parameters")
                                    {
                                        Microsoft.Win32.RegistryKey deviceParametersKey = instanceKey.OpenSubKey(key);
                                        if (deviceParametersKey != null)
                                        {
                                            object regObj = deviceParametersKey.GetValue("REST");
                                            if (regObj != null)
                                            {

                                                // The value is compared through ToString, so a DWORD
                                                // 1 and a string "1" both count.
                                                if (regObj.ToString().Equals("1"))
                                                {

                                                    strDevicePath = "\\\\?\\usb#" + sKeyName + "#" + sSubKey + "#{6bdd1fc6-810f-11d0-bec7-08002be2092f}";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }     
            // The whole path is lowercased before it is returned.
            return strDevicePath.ToLower();
        }
    }
}
