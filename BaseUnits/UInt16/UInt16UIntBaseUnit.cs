using System;


namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity of type uint
  /// </summary>
  public sealed class UInt16UIntBaseUnit : UInt16BaseUnit<System.UInt32>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16UIntBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    /// <param name="deviceToDisplayValueFactor">see <see cref="BaseUnit{T,U}.DeviceToDisplayValueFactor"/>></param>
    internal UInt16UIntBaseUnit(int index, string name, decimal resolution, decimal deviceToDisplayValueFactor)
      : base(index, name, resolution, deviceToDisplayValueFactor)
    {
    }

    #region Public methods of IBaseUnit
    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="System.UInt32"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="deviceValue"/> is too large.</exception>
    public override System.UInt32 ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // The value is widened to decimal first so that the division keeps its fractional part
      // before it is rounded.
      decimal deviceDecimal = deviceValue;
      // Convert.ToUInt32 rounds half to even instead of truncating, so 5 / 2 = 2.5 gives 2 and 7 /
      // 2 = 3.5 gives 4. A factor of zero throws DivideByZeroException, and a negative factor with
      // a non-zero value throws OverflowException.
      return Convert.ToUInt32(deviceDecimal / DeviceToDisplayValueFactor);
    }

    /// <summary>
    /// Converts the given value in <see cref="uint"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    /// <exception cref="System.OverflowException"><paramref name="displayValue"/> is too large.</exception>
    public override ushort ConvertDisplayToDeviceValue(uint displayValue)
    {
      // Convert.ToUInt16 rounds half to even, as the opposite direction does, so a product just
      // below a whole number gives that number. A product above 65535 throws OverflowException.
      return Convert.ToUInt16(displayValue * DeviceToDisplayValueFactor);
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
