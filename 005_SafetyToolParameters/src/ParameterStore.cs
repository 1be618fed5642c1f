namespace SafetyTool.Parameters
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
    }
}
