namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Defines a base unit with a device and message quantification.
  /// </summary>
  /// <typeparam name="U">type of device value</typeparam>
  public interface IBaseUnitDeviceValueConverter<U> : IBaseUnit
    where U : struct
  {
    /// <summary>
    /// Converts the provided value <paramref name="messageValue"/> to a value of type <typeparamref name="U"/>.
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="messageValue"/> is too large for the index.</exception>
    U ConvertMessageToDeviceValue(string messageValue);

    /// <summary>
    /// Converts the provided value <paramref name="deviceValue"/> to its message string representation.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="deviceValue"/> is too large for the index.</exception>
    string ConvertDeviceToMessageValue(U deviceValue);
  }
}
