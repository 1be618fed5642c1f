using System;


namespace SafetyTool.BaseUnits.UInt32
{
  /// <summary>
  /// <b>UInt32</b> quantity of type decimal
  /// </summary>
  public sealed class UInt32DecimalBaseUnit : UInt32BaseUnit<decimal>
  {
    /// <summary>
    /// Constructor of <see cref="UInt32DecimalBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/></param>
    /// <param name="deviceToDisplayValueFactor">see <see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/>></param>
    internal UInt32DecimalBaseUnit(int index, string name, decimal resolution, decimal deviceToDisplayValueFactor)
      : base(index, name, resolution, deviceToDisplayValueFactor)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="uint"/> to <see cref="decimal"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="deviceValue"/> is too large.</exception>
    public override decimal ConvertDeviceToDisplayValue(uint deviceValue)
    {
      // The value is widened to decimal so that the division gives an exact fractional result
      // instead of an integer quotient.
      decimal deviceValueDecimal = deviceValue;
      // Nothing is rounded in this direction, so 7 with a factor of 2 shows as 3.5. A factor of
      // zero throws DivideByZeroException.
      return deviceValueDecimal / DeviceToDisplayValueFactor;
    }

    /// <summary>
    /// Converts the given value in <see cref="decimal"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="displayValue"/> is too large.</exception>
    public override uint ConvertDisplayToDeviceValue(decimal displayValue)
    {
      // Convert.ToUInt32 rounds half to even, so 1.25 × 2 = 2.5 gives 2. A negative product or one
      // above 4294967295 throws OverflowException.
      return Convert.ToUInt32(displayValue * DeviceToDisplayValueFactor);
    }

    /// <summary>
    /// Tests two values of type <see cref="decimal"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(decimal expectedDisplayValue, decimal actualDisplayValue)
    {
      // Decimal equality ignores trailing zeros, so 1.50 equals 1.5.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
