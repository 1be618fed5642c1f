namespace SafetyTool.Parameters
{
    /// <summary>
    /// This interface is an identifier of the ParameterStore-container,
    /// which implements it.
    /// </summary>
    public interface IParameterStore
    {
        /// <summary>
        /// Only the name is exposed here; the values stay in the implementing container.
        /// </summary>
        string Name { get; }
    }
}
