namespace SafetyTool.Parameters.ParameterStore
{
    /// <summary>
    /// Represents storage for parameter object.
    /// </summary>
    public class ParameterStore : IParameterStore
    {
        /// <summary>
        /// Gets or sets name of parameter containing this store.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the device value of the parameter, as the protocol's hex text.
        /// </summary>
        public string DeviceValue { get; set; }
    }
}
