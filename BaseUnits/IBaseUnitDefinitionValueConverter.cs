using SafetyTool.BaseUnits.SystemOfUnits;

namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Interface for a base unit with implementation for converting main parameters.
  /// </summary>
  public interface IBaseUnitDefinitionValueConverter<T, U> : IBaseUnit
    where T : struct
    where U : struct
  {
    /// <summary>
    /// Is the device to display value factor negative?
    /// </summary>
    bool IsNegativeDeviceToDisplayValueFactor { get; }

    /// <summary>
    /// Determines whether the given display value <paramref name="displayValue"/> is within limits.
    /// </summary>
    /// <param name="displayValue">value to test</param>
    /// <param name="minimum">minimum device value</param>
    /// <param name="maximum">maximum device value</param>
    /// <returns><b>true</b> if given value is inside limits, otherwise <b>false</b>.</returns>
    bool IsWithinLimits(T displayValue, U minimum, U maximum);

    /// <summary>
    /// Converts a given value <paramref name="deviceValue"/> to a value of type <typeparamref name="T"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="deviceValue"/> is too large for the <see cref="IBaseUnitValueConverter{T}.Index"/>.</exception>
    T ConvertDeviceToDisplayValue(U deviceValue);

    /// <summary>
    /// Converts the provided value <paramref name="messageValue"/> to a value of type <typeparamref name="U"/>.
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="messageValue"/> is too large for the <see cref="IBaseUnitValueConverter{T}.Index"/>.</exception>
    U ConvertMessageToDeviceValue(string messageValue);

    /// <summary>
    /// Converts the provided value <paramref name="messageValue"/> to a value of type <typeparamref name="T"/>.
    /// </summary>
    /// <param name="messageValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="messageValue"/> is too large for the <see cref="IBaseUnitValueConverter{T}.Index"/>.</exception>
    T ConvertMessageToDisplayValue(string messageValue);

    /// <summary>
    /// Converts a given value <paramref name="displayValue"/> to a value of type <typeparamref name="U"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="displayValue"/> is too large for the index.</exception>
    U ConvertDisplayToDeviceValue(T displayValue);

    /// <summary>
    /// Converts the display value regarding the old and the new <paramref name="newSystemOfUnitsSettings"/>.
    /// </summary>
    /// <param name="displayValue">display value that should be converted</param>
    /// <param name="oldSystemOfUnitsSettings">the old <see cref="SystemOfUnitsSettings"/></param>
    /// <param name="newSystemOfUnitsSettings">the new <see cref="SystemOfUnitsSettings"/></param>
    /// <returns>converted display value</returns>
    /// <exception cref="System.OverflowException">An underflow or overflow occured during conversion.</exception>
    /// <exception cref="System.NotSupportedException">Unexpected event.</exception>
    T ConvertDisplayValue(T displayValue, SystemOfUnitsSettings oldSystemOfUnitsSettings, SystemOfUnitsSettings newSystemOfUnitsSettings);
  }
}
