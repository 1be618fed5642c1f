namespace SafetyTool.Communication
{
    using System;

    /// <summary>
    /// An exception that is thrown if the parameter version of a safe parameter set is older than the oldest parameter version that the device supports.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    public sealed class ParameterVersionOutdatedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterVersionOutdatedException"/> class.
        /// </summary>
        /// <param name="parameterSetVersion">The parameter version of the parameter set.</param>
        /// <param name="minimumSupportedParameterVersion">The oldest parameter version the device supports.</param>
        internal ParameterVersionOutdatedException(Version parameterSetVersion, Version minimumSupportedParameterVersion)
        {
            this.ParameterSetVersion = parameterSetVersion;
            this.MinimumSupportedParameterVersion = minimumSupportedParameterVersion;
        }

        /// <summary>
        /// Gets the parameter version of the parameter set.
        /// </summary>
        public Version ParameterSetVersion { get; private set; }

        /// <summary>
        /// Gets the oldest parameter version the device supports.
        /// </summary>
        public Version MinimumSupportedParameterVersion { get; private set; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("The parameter version {0} of the parameter set is older than the oldest parameter version the device supports {1}.", ParameterSetVersion, MinimumSupportedParameterVersion);
            }
        }
    }
}
