namespace SafetyTool.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// An exception that is thrown if the device sends a message with the wrong package counter to the PC.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    [SuppressMessage("Microsoft.Design", "CA1064:ExceptionsShouldBePublic", Justification = "This exception must not be thrown in the public api of the communication assembly.")]
    public class WrongPackageCounterException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="WrongPackageCounterException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        internal WrongPackageCounterException(string message)
            : base(message)
        {
        }
    }
}
