namespace SafetyTool.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// An exception that is thrown if error occured together with the format of a received message.
    /// </summary>
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "This exception must not be thrown in the public api of the communication assembly.")]
    public class MessageFormatException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageFormatException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        internal MessageFormatException(string message) : base(message)
        {
        }
    }
}
