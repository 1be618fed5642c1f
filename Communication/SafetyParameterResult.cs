namespace SafetyTool.Communication
{
    /// <summary>
    /// Result of the parameter read operation from device.
    /// </summary>
    /// <typeparam name="T">Result type.</typeparam>
    public sealed class SafetyParameterResult<T> : ParameterResult<T>, ISafetyParameterResult<T>
        where T : struct
    {
        /// <summary>
        /// Constructs the object.
        /// </summary>
        /// <param name="dirty">True, if the value was not validated, false otherwise.</param>
        /// <param name="value">Result of read operation.</param>
        internal SafetyParameterResult(bool dirty, T value)
            : base(value)
        {
            // The device reports a dirty flag; a value counts as validated only when that flag is
            // clear.
            IsValidated = !dirty;
        }

        /// <summary>
        /// Dirty status of the read object.
        /// </summary>
        public bool IsValidated { get; private set; }
    }
}
