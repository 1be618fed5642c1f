using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Encoder 1 select
  /// </summary>
  public sealed class UInt16Encoder1BaseUnit : UInt16BaseUnit<EncSel1Enum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16Encoder1BaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16Encoder1BaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="EncSel1Enum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override EncSel1Enum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value of 0 or 3, which matches no
      // EncSel1Enum member, is returned as an unnamed value.
      return (EncSel1Enum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="EncSel1Enum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(EncSel1Enum displayValue)
    {
      // EncSel1Enum is backed by ushort, so the cast is lossless.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="EncSel1Enum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(EncSel1Enum expectedDisplayValue, EncSel1Enum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
