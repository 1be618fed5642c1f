using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Postion unit
  /// </summary>
  public sealed class UInt16PositionUnitBaseUnit : UInt16BaseUnit<PosUnitsEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16PositionUnitBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16PositionUnitBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value in <see cref="ushort"/> to <see cref="PosUnitsEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override PosUnitsEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value above 8 becomes an unnamed
      // PosUnitsEnum value. A value of 0 maps to Undefined.
      return (PosUnitsEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="PosUnitsEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(PosUnitsEnum displayValue)
    {
      // PosUnitsEnum is backed by ushort, so the cast is lossless.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="PosUnitsEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(PosUnitsEnum expectedDisplayValue, PosUnitsEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
