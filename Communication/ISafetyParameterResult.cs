namespace SafetyTool.Communication
{
    /// <summary>
    /// Provide result object of the parameter read operation from device.
    /// </summary>
    /// <typeparam name="T">Result type.</typeparam>
    public interface ISafetyParameterResult<T> : IParameterResult<T> where T : struct
    {
        /// <summary>
        /// Provides validation status.
        /// </summary>
        bool IsValidated { get; }
    }
}
