using System;
using System.IO;
using Microsoft.Win32.SafeHandles;

namespace HPUIODataProvider
{
    /// <summary>
    /// Mode in which a device can be opened.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1027:MarkEnumsWithFlags")]
    public enum DeviceMode
    {
        /// <summary>
        /// Device is not opened in any mode.
        /// </summary>
        None = 0,

        /// <summary>
        /// Device is opened in over lapped mode, that enables asynchronous read and writes to the device.
        /// </summary>
        Overlapped = 1,

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// OpenDevice does not look at ReadAccess or WriteAccess; only Overlapped changes how the
        /// handle is opened.
        /// </summary>
        ReadAccess = 2,

        WriteAccess = 4

#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
    }

    /// <summary>
    /// How a device can be shared between IOConsumers
    /// </summary>
    [Flags]
    public enum ShareMode
    {
        /// <summary>
        /// Device cannot be shared with other open instances. 
        /// i.e Device cannot be opened more than once
        /// </summary>
        None = 0,

        /// <summary>
        /// Open device for sharing access
        /// </summary>
        ShareRead = 1,

        /// <summary>
        /// Open device for write
        /// </summary>
        ShareWrite = 2,
    }

    // Raw USB device interface
    internal interface IRawUsbDevice
    {
        SafeFileHandle Handle
        {
            get;
        }

        bool IsOpen
        {
            get;
        }

        string DevicePath
        {
            get;
        }

        /// <summary>
        /// Open's the device for read/write.
        /// </summary>
        /// <param name="readMode">Read settings</param>
        /// <param name="writeMode">Write settings</param>
        /// <param name="shareMode">Share setting</param>
        void OpenDevice(
            DeviceMode readMode,
            DeviceMode writeMode,
            ShareMode shareMode);

        /// <summary>
        /// Opens the device with default settings.
        /// </summary>
        void OpenDevice();

        /// <summary>
        /// Closes the device.
        /// </summary>
        void CloseDevice();
        
    }

    // Raw USB device opened through its device path
    internal class RawUsbDevice : IRawUsbDevice
    {
        public RawUsbDevice(string devicePath)
        {
            DevicePath = devicePath;
        }

        public SafeFileHandle Handle { get; private set; }

        public bool IsOpen
        {
            // A handle that was never opened, failed to open or was disposed by CloseDevice counts
            // as closed.
            get { return Handle != null && !Handle.IsInvalid && !Handle.IsClosed; }
        }

        public string DevicePath { get; private set; }

        public void OpenDevice(DeviceMode readMode, DeviceMode writeMode, ShareMode shareMode)
        {
            // Overlapped on either side makes the whole handle asynchronous, because one handle
            // serves both reads and writes.
            FileOptions options = (readMode == DeviceMode.Overlapped || writeMode == DeviceMode.Overlapped) ? FileOptions.Asynchronous : FileOptions.None;
            // The handle is opened read/write whatever the modes. ShareMode values 1 and 2 cast
            // straight to FileShare.Read and FileShare.Write.
            Handle = File.OpenHandle(DevicePath, FileMode.Open, FileAccess.ReadWrite, (FileShare)shareMode, options);
        }

        public void OpenDevice()
        {
            // Synchronous, and other opens may read and write the device at the same time.
            OpenDevice(DeviceMode.None, DeviceMode.None, ShareMode.ShareRead | ShareMode.ShareWrite);
        }

        public void CloseDevice()
        {
            // Handle is kept after disposal, so IsOpen turns false through IsClosed; a second
            // CloseDevice call does no harm.
            Handle?.Dispose();
        }
    }
}
