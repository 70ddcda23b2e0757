using System;
using System.Threading;

namespace HPUIODataProvider
{
    /// <summary>
    /// Logger interface with the levels
    /// LogError - Log error(s) only.
    /// LogWarning - Log error(s) and warning(s).
    /// LogInfo - Log error(s), warning(s) and info.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Method used to log error(s) only.
        /// </summary>
        /// <param name="message">Error message</param>
        /// <param name="msgType">MessageType mesageType</param>
        void LogError(string message, LogMessageType msgType);

        /// <summary>
        /// Method used to log error(s) and warning(s).
        /// </summary>
        /// <param name="message">Warning message</param>
        /// <param name="msgType">MessageType mesageType</param>
        void LogWarning(string message, LogMessageType msgType);

        /// <summary>
        /// Method used to log error(s), warning(s) and info.
        /// </summary>
        /// <param name="message">Info message</param>
        /// <param name="msgType">MessageType mesageType</param>
        void LogInfo(string message, LogMessageType msgType);

        /// <summary>
        /// Method used to log a message together with a thread id.
        /// </summary>
        /// <param name="message">Message</param>
        /// <param name="ThreadID">Thread id</param>
        /// <param name="msgType">MessageType mesageType</param>
        void LogThreadID(string message, Int32 ThreadID, LogMessageType msgType);

        /// <summary>
        /// Write-only: the interface has no getter, so callers cannot read back the current setting
        /// and must keep track of it themselves if they need it.
        /// </summary>
        bool SetPrivateData { set; }

        /// <summary>
        /// Also write-only. How it interacts with SetPrivateData is left to each implementation,
        /// and the interface sets no order in which the two must be assigned.
        /// </summary>
        bool OverrideSetPrivateData { set; }
    }

    /// <summary>
    /// Enum to identify the type of calls
    /// </summary>
    public enum LogMessageType
    {
        /// <summary>
        /// Enum for enter and exits of the function
        /// </summary>
        FunctionEnterOrExit,

        /// <summary>
        /// Enum for code lines, errors, etc
        /// </summary>
        FunctionBody
    }
}
