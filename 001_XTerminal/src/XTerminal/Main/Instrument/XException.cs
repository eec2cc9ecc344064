namespace XTerminal.Main.Instrument
{
    using System;

/// <summary>
    /// Exception with a message.
    /// </summary>
    public class XException:Exception
    {
        /// <summary>
        /// Creates the exception.
        /// </summary>
        /// <param name="message"></param>
        public XException(string message):base(message)
        {
        }
    }
}
