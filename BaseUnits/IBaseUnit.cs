namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Interface for a base unit
  /// </summary>
  public interface IBaseUnit
  {
    /// <summary>
    /// Gets the index.
    /// </summary>
    int Index { get; }

    /// <summary>
    /// Gets the datatype.
    /// </summary>
    string DataType { get; }

    /// <summary>
    /// Gets the name.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Resolution
    /// </summary>
    decimal Resolution { get; }
  }
}
