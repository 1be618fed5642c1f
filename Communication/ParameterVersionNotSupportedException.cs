namespace SafetyTool.Communication
{
    using System;

    /// <summary>
    /// An exception that is thrown if the parameter version of a safe parameter set is newer than the parameter version of the device.
    /// </summary>
    /// <seealso cref="Exception" />
    [Serializable]
    public sealed class ParameterVersionNotSupportedException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterVersionNotSupportedException"/> class.
        /// </summary>
        /// <param name="parameterSetVersion">The parameter version of the parameter set.</param>
        /// <param name="actualParameterVersion">The parameter version of the device.</param>
        internal ParameterVersionNotSupportedException(Version parameterSetVersion, Version actualParameterVersion)
        {
            this.ParameterSetVersion = parameterSetVersion;
            this.ActualParameterVersion = actualParameterVersion;
        }

        /// <summary>
        /// Gets the parameter version of the parameter set.
        /// </summary>
        public Version ParameterSetVersion { get; private set; }

        /// <summary>
        /// Gets the parameter version of the device.
        /// </summary>
        public Version ActualParameterVersion { get; private set; }

        /// <summary>
        /// Gets a message that describes the current exception.
        /// </summary>
        public override string Message
        {
            get
            {
                return string.Format("The parameter version {0} of the parameter set is newer than the parameter version of the device {1}.", ParameterSetVersion, ActualParameterVersion);
            }
        }
    }
}
