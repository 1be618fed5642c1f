namespace SafetyTool.Communication
{
    using System;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// An exception that is thrown if the parameter version of the device is not compatible with our applications parameters.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    public sealed class NotCompatibleException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="NotCompatibleException"/> class.
        /// </summary>
        /// <param name="applicationParameterVersion">The application parameter version.</param>
        /// <param name="deviceParameterVersion">The device parameter version.</param>
        internal NotCompatibleException(Version applicationParameterVersion, Version deviceParameterVersion)
        {
            // Both versions are stored unchecked; either may be null, which is printed as an empty
            // string in the message.
            this.ApplicationParameterVersion = applicationParameterVersion;
            this.DeviceParameterVersion =  deviceParameterVersion;
        }

        /// <summary>
        /// Gets the device parameter version.
        /// </summary>
        /// <value>The device parameter version.</value>
        public Version DeviceParameterVersion { get; private set; }

        /// <summary>
        /// Gets the application parameter version.
        /// </summary>
        /// <value>The application parameter version.</value>
        public Version ApplicationParameterVersion { get; private set; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        /// <value>The message.</value>
        public override string Message
        {
            get
            {
                // The text is built on each read with the current culture, so it always reflects
                // the versions stored when the exception was created.
                return string.Format("The application is not compatible with the device. The parameter version of the application {0} does not fit to the parameter version of the device {1}", ApplicationParameterVersion, DeviceParameterVersion);
            }
        }
    }
}
