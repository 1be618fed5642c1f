using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Velocity unit
  /// </summary>
  public sealed class UInt16VelocityUnitBaseUnit : UInt16BaseUnit<VelUnitsEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16VelocityUnitBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16VelocityUnitBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="VelUnitsEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override VelUnitsEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value that matches no VelUnitsEnum
      // member is returned as an unnamed value instead of being rejected.
      return (VelUnitsEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="VelUnitsEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(VelUnitsEnum displayValue)
    {
      // The value is written as the enum's number. The cast assumes that VelUnitsEnum fits in a
      // ushort.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="VelUnitsEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(VelUnitsEnum expectedDisplayValue, VelUnitsEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
