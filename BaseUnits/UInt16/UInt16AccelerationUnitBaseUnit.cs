using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Acceleration unit.
  /// </summary>
  public sealed class UInt16AccelerationUnitBaseUnit : UInt16BaseUnit<AccUnitsEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16AccelerationUnitBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16AccelerationUnitBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="AccUnitsEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override AccUnitsEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value above 9 becomes an unnamed
      // AccUnitsEnum value. A value of 0 maps to Undefined.
      return (AccUnitsEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="AccUnitsEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(AccUnitsEnum displayValue)
    {
      // AccUnitsEnum is backed by ushort, so the cast cannot overflow. Undefined is written as 0.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="AccUnitsEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(AccUnitsEnum expectedDisplayValue, AccUnitsEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
