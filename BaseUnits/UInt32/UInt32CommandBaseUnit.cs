using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt32
{
  /// <summary>
  /// <b>UInt32</b> quantity of type command
  /// </summary>
  public sealed class UInt32CommandBaseUnit : UInt32BaseUnit<CmdEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt32CommandBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt32CommandBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="uint"/> to <see cref="CmdEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override CmdEnum ConvertDeviceToDisplayValue(uint deviceValue)
    {
      // This is a plain cast with no range check. Command words are 32-bit, so any value that is
      // not a defined command is returned as an unnamed CmdEnum value.
      return (CmdEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="CmdEnum"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override uint ConvertDisplayToDeviceValue(CmdEnum displayValue)
    {
      // CmdEnum is backed by uint, so the full 32-bit command word is written unchanged.
      return (uint)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="CmdEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(CmdEnum expectedDisplayValue, CmdEnum actualDisplayValue)
    {
      // This compares the whole 32-bit command words.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
