namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Interface for a base unit with implementation for converting main parameters.
  /// </summary>
  /// <typeparam name="T">type of displayed value</typeparam>
  public interface IBaseUnitValueConverter<T> : IBaseUnit
    where T : struct
  {
    /// <summary>
    /// Converts the provided value <paramref name="messageValue"/> to a value of type <typeparamref name="T"/>.
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="messageValue"/> is too large for the index.</exception>
    T ConvertMessageToDisplayValue(string messageValue);

    /// <summary>
    /// Converts a given value <paramref name="displayValue"/> of the type <typeparamref name="T"/> to a string.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="displayValue"/> is too large for the index.</exception>
    string ConvertDisplayToMessageValue(T displayValue);

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/>s are equal.
    /// </summary>
    /// <param name="expectedDeviceValue">first value</param>
    /// <param name="actualDeviceValue">second value</param>
    /// <param name="internalQuantification">internal quantification for correct comparison of both values</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    /// <exception cref="System.ArgumentNullException">Any argument is a null reference.</exception>
    /// <exception cref="System.OverflowException">Conversion of <paramref name="expectedDeviceValue"/> or <paramref name="actualDeviceValue"/> failed.</exception>
    bool AreEqual(string expectedDeviceValue, string actualDeviceValue, InternalQuantification internalQuantification);

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/>s are equal.
    /// </summary>
    /// <param name="expectedDeviceValue">first value</param>
    /// <param name="actualDeviceValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    /// <exception cref="System.ArgumentNullException">Any argument is a null reference.</exception>
    /// <exception cref="System.OverflowException">Conversion of <paramref name="expectedDeviceValue"/> or <paramref name="actualDeviceValue"/> failed.</exception>
    bool AreEqual(string expectedDeviceValue, string actualDeviceValue);

    /// <summary>
    /// Tests two values of type <typeparamref name="T"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    bool AreEqual(T expectedDisplayValue, T actualDisplayValue);
  }
}
