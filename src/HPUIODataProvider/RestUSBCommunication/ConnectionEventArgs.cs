using System;

namespace HPUIODataProvider.RestUSBCommunication
{
	/// <summary>
	/// Event data telling whether a connection operation succeeded.
	/// </summary>
	public class ConnectionEventArgs : EventArgs
	{
		#region Members

		/// <summary>
		/// True if the operation was successfull
		/// </summary>
		private bool _success;

		#endregion

		#region Constructors

		/// <summary>
		/// Success is fixed at construction and has no setter, so every handler sees the same
		/// outcome.
		/// </summary>
		public ConnectionEventArgs(bool success)
		{
			_success = success;
		}

		#endregion

		#region properties///////////////////////////////////////////////////
		public bool Success
		{
			get { return _success; }
		}
		#endregion

	}//end class
}//end namespace
