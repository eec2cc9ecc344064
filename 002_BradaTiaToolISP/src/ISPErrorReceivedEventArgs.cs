using System;

namespace BradaTia.Tool.ISP
{
    //
    // 摘要:
    //     ISP Error 通知
    public class ISPErrorReceivedEventArgs : EventArgs
	{
		/// <summary>
		/// Error type
		/// </summary>
		private ISPError errorType;
		public ISPError ErrorType { get { return this.errorType; } }

        private string message = null;
        public string Message { get { return this.message; } }

        /// <summary>
        /// Initial ISPErrorReceivedEventArgs instance
        /// </summary>
        /// <param name="err"> Error type</param>
        /// <param name="msg"> Error Message</param>
		public ISPErrorReceivedEventArgs(ISPError err, string msg)
		{
			// Both values are stored as given and never change afterwards; a null msg is passed
			// through unchanged by Message.
			this.errorType = err;
            this.message = msg;
		}
	}
}
