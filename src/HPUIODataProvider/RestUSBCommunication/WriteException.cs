using System;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Raised when writing the HTTP request fails.
    /// </summary>
    public class WriteException : Exception
    {
        /// <summary>
        /// The exception that triggers this exception
        /// </summary>
        private Exception _e;

        #region Properties

        public Exception ExceptionInside
        {
            get { return _e; }

        }
        #endregion

        /// <summary>
        /// The cause is exposed only through ExceptionInside; InnerException stays null.
        /// </summary>
        public WriteException(Exception e)
        {
            _e = e;
        }
    }
}
