using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Digital out mode
  /// </summary>
  public sealed class UInt16DigitalOutModeBaseUnit : UInt16BaseUnit<DoutModeEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16DigitalOutModeBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16DigitalOutModeBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="DoutModeEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override DoutModeEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value above 3 becomes an unnamed
      // DoutModeEnum value instead of raising an error.
      return (DoutModeEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="DoutModeEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(DoutModeEnum displayValue)
    {
      // DoutModeEnum is backed by ushort, so the cast is lossless, and the register gets the
      // member's number directly.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="DoutModeEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(DoutModeEnum expectedDisplayValue, DoutModeEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so two unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
