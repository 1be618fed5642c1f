namespace SafetyTool.Communication
{
    /// <summary>
    /// Provide result object of the parameter read operation from device.
    /// </summary>
    /// <typeparam name="T">Result type.</typeparam>
    public interface IParameterResult<T>
        where T : struct
    {
        /// <summary>
        /// Value read.
        /// </summary>
        T Value { get; }
    }
}
