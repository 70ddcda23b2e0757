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
                var _devicePath = GetDevicePathRest(HPDevice.VidPid);
                if (!string.IsNullOrEmpty(_devicePath))
                {
                    _usbDevice = new RawUsbDevice(_devicePath);
                }

                if (_usbDevice != null)
                {
                    stream = OpenDeviceStream(_usbDevice);

                    if (stream != null)
                        return stream;

                    _usbDevice.CloseDevice();
                }
            }
            catch (Exception)
            {
            }

            return stream;

        }

        private UsbRawStream OpenDeviceStream(IRawUsbDevice _usbDevice)
        {
            UsbRawStream stream = null;
            
            _usbDevice.OpenDevice(HPUIODataProvider.DeviceMode.Overlapped, HPUIODataProvider.DeviceMode.Overlapped, ShareMode.ShareRead | ShareMode.ShareWrite);
            var handle = _usbDevice.Handle;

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

        private static string GetDevicePathRest(String strPid)
        {
            string strDevicePath = string.Empty;
            Microsoft.Win32.RegistryKey rKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SYSTEM\CurrentControlSet\Enum\USB");
            if (rKey == null)
                return string.Empty;    //Error 
            // Search the USB device keys for the one with the REST flag set
            foreach (string sKeyName in rKey.GetSubKeyNames())
            {
                Microsoft.Win32.RegistryKey rsK = rKey.OpenSubKey(sKeyName);

                if ((rsK != null) && (sKeyName.ToLower().IndexOf(strPid.ToLower()) != -1))
                {

                    foreach (string sSubKey in rsK.GetSubKeyNames())
                    {
                        Microsoft.Win32.RegistryKey k1 = rsK.OpenSubKey(sSubKey);
                        if (k1 != null)
                        {

                            foreach (string key in k1.GetSubKeyNames())
                            {
                                if (key != null)
                                {
                                    if (key == "Device Parameters")
                                    {
                                        Microsoft.Win32.RegistryKey k2 = k1.OpenSubKey(key);
                                        if (k2 != null)
                                        {
                                            object regObj = k2.GetValue("REST");
                                            if (regObj != null)
                                            {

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
            return strDevicePath.ToLower();
        }
    }
}
