namespace SafetyTool.Communication
{
    using System;
    using SafetyTool.BaseUnits.DataTypes;

    /// <summary>
    /// Checks a parameter version against the range of parameter versions the device supports.
    /// </summary>
    internal sealed class ParameterVersionChecker
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterVersionChecker"/> class.
        /// </summary>
        /// <param name="minimumSupportedParameterVersion">The oldest parameter version the device supports.</param>
        /// <param name="actualParameterVersion">The parameter version of the device.</param>
        internal ParameterVersionChecker(Revision minimumSupportedParameterVersion, Revision actualParameterVersion)
        {
            this.MinimumSupportedParameterVersion = new Version(minimumSupportedParameterVersion.Main, minimumSupportedParameterVersion.Sub);
            this.ActualParameterVersion = new Version(actualParameterVersion.Main, actualParameterVersion.Sub);
        }

        /// <summary>
        /// Gets the oldest parameter version the device supports, as main.sub.
        /// </summary>
        public Version MinimumSupportedParameterVersion { get; private set; }

        /// <summary>
        /// Gets the parameter version of the device, as main.sub.
        /// </summary>
        public Version ActualParameterVersion { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the given version is older than the oldest supported one.
        /// </summary>
        public bool IsOutdated(Version parameterVersion)
        {
            return parameterVersion < this.MinimumSupportedParameterVersion;
        }

        /// <summary>
        /// Gets a value indicating whether the given version is newer than the device's own.
        /// </summary>
        public bool IsNotSupported(Version parameterVersion)
        {
            return parameterVersion > this.ActualParameterVersion;
        }

        /// <summary>
        /// Gets a value indicating whether the given version lies within the supported range.
        /// </summary>
        public bool IsActual(Version parameterVersion)
        {
            return !this.IsOutdated(parameterVersion) && !this.IsNotSupported(parameterVersion);
        }
    }
}
