using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Encoder 2 select
  /// </summary>
  public sealed class UInt16Encoder2BaseUnit : UInt16BaseUnit<EncSel2Enum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16Encoder2BaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16Encoder2BaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="EncSel2Enum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override EncSel2Enum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value such as 0 or 7, which
      // matches no EncSel2Enum member, is returned unchanged as an unnamed value.
      return (EncSel2Enum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="EncSel2Enum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(EncSel2Enum displayValue)
    {
      // EncSel2Enum is backed by ushort, so the register value is exactly the member's number.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="EncSel2Enum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(EncSel2Enum expectedDisplayValue, EncSel2Enum actualDisplayValue)
    {
      // This compares the underlying numbers, so out-of-range values are compared as well.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
