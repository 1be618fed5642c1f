using System;

namespace SafetyTool.CommunicationObjects
{
    /// <summary>
    /// Exception-Class showing failed communication object access
    /// </summary>
    public class InitializationException : Exception
    {
        /// <summary>
        /// Creates a new instance of the <see cref="InitializationException"/> class
        /// </summary>
        /// <param name="message">The error message</param>
        /// <param name="innerException">The inner exception</param>
        public InitializationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
