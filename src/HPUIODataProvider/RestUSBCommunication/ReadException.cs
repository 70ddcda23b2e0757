using System;

namespace HPUIODataProvider.RestUSBCommunication
{
    /// <summary>
    /// Raised when reading the HTTP response fails.
    /// </summary>
    public class ReadException : Exception
    {
        /// <summary>
        /// The exception that triggers this exception
        /// </summary>
        private Exception _e;

        #region Properties

        /// <summary>
        /// Set only by the constructor that takes data; stays null for the others.
        /// </summary>
        public byte[] DataRead { get; private set; }

        public Exception ExceptionInside
        {
            get { return _e; }

        }
        #endregion

        /// <summary>
        /// The cause is kept in ExceptionInside; InnerException stays null and Message keeps its
        /// default.
        /// </summary>
        public ReadException(Exception e)
        {
            this._e = e;
        }

        public ReadException(string message)
            : base(message)
        {
        }

        public ReadException(Exception e, byte[] data)
        {
            this._e = e;
            this.DataRead = data;
        }


    }//end class
}//end namespace
