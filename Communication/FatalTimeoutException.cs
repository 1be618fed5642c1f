namespace SafetyTool.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// An exception that is thrown if the execution of a command of the safety module exceeds the internal watchdog limits.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "This exception must not be thrown in the public api of the communication assembly.")]
    public sealed class FatalTimeoutException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FatalTimeoutException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        internal FatalTimeoutException(string message) : base(message)
        {
        }
    }
}
