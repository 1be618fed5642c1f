namespace SafetyTool.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// An exception that is thrown if the CRC of a received message was wrong.
    /// </summary>
    /// <seealso cref="MessageFormatException" />
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "This exception must not be thrown in the public api of the communication assembly.")]
    public sealed class ChecksumException : MessageFormatException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ChecksumException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        internal ChecksumException(string message)
            : base(message)
        {
        }
    }
}
