namespace SafetyTool.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// An exception that is thrown if the received message contained a communication error.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "This exception must not be thrown in the public api of the communication assembly.")]
    public sealed class CommunicationErrorException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationErrorException"/> class.
        /// </summary>
        /// <param name="error">The communication error.</param>
        internal CommunicationErrorException(ICommunicationError error)
        {
            // No check is done here, so a null error makes the Message property throw when it is
            // read.
            this.Error = error;
        }

        /// <summary>
        /// Gets the communication error.
        /// </summary>
        /// <value>The communication error.</value>
        public ICommunicationError Error { get; private set; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <value>The error message.</value>
        public override string Message => this.Error.Description;
    }
}
