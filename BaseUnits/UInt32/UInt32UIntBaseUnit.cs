using System;


namespace SafetyTool.BaseUnits.UInt32
{
  /// <summary>
  /// <b>UInt32</b> quantity of type uint
  /// </summary>
  public sealed class UInt32UIntBaseUnit : UInt32BaseUnit<uint>
  {
    /// <summary>
    /// Constructor of <see cref="UInt32UIntBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/></param>
    /// <param name="deviceToDisplayValueFactor">see <see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/>></param>
    internal UInt32UIntBaseUnit(int index, string name, decimal resolution, decimal deviceToDisplayValueFactor)
      : base(index, name, resolution, deviceToDisplayValueFactor)
    {
    }

    #region Public methods of IBaseUnit
    /// <summary>
    /// Converts the given value of <see cref="uint"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="deviceValue"/> is too large.</exception>
    public override uint ConvertDeviceToDisplayValue(uint deviceValue)
    {
      // The value is widened to decimal so that the factor can be fractional.
      decimal deviceDecimal = deviceValue;
      // The decimal-to-uint cast truncates toward zero, so 7 / 2 = 3.5 gives 3. This direction
      // truncates, whereas UInt16UIntBaseUnit rounds. A factor of zero throws
      // DivideByZeroException.
      return (uint)(deviceDecimal / (decimal)DeviceToDisplayValueFactor);
    }

    /// <summary>
    /// Converts the given value in <see cref="uint"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="displayValue"/> is too large.</exception>
    public override uint ConvertDisplayToDeviceValue(uint displayValue)
    {
      // This also truncates toward zero, so 3 × 0.5 gives 1. A product above 4294967295 or below
      // zero after truncation throws OverflowException.
      return (uint)((decimal)displayValue * DeviceToDisplayValueFactor);
    }

    /// <summary>
    /// Tests two values of type <see cref="uint"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(uint expectedDisplayValue, uint actualDisplayValue)
    {
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
