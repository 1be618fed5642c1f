using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Advanced logic function
  /// </summary>
  public sealed class UInt16AdvancedLogicFunctionBaseUnit : UInt16BaseUnit<AlfFuncSelEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16AdvancedLogicFunctionBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16AdvancedLogicFunctionBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="AlfFuncSelEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override AlfFuncSelEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value above 5 becomes an unnamed
      // AlfFuncSelEnum value. A value of 0 maps to NotUsed.
      return (AlfFuncSelEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="AlfFuncSelEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(AlfFuncSelEnum displayValue)
    {
      // AlfFuncSelEnum is backed by ushort, so the register receives the member's number
      // unchanged.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="AlfFuncSelEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(AlfFuncSelEnum expectedDisplayValue, AlfFuncSelEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so out-of-range values are compared as well.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
