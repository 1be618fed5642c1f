using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt32
{
  /// <summary>
  /// <b>UInt32</b> quantity of type error reaction
  /// </summary>
  public sealed class UInt32ErrorReactionBaseUnit : UInt32BaseUnit<ErrorReactionEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt32ErrorReactionBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/></param>
    internal UInt32ErrorReactionBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="uint"/> to <see cref="ErrorReactionEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ErrorReactionEnum ConvertDeviceToDisplayValue(uint deviceValue)
    {
      // This is a plain cast with no range check, so a register value above 8 becomes an unnamed
      // ErrorReactionEnum value. A value of 0 maps to None.
      return (ErrorReactionEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="ErrorReactionEnum"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override uint ConvertDisplayToDeviceValue(ErrorReactionEnum displayValue)
    {
      // ErrorReactionEnum is backed by uint, so the cast is lossless.
      return (uint)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="ErrorReactionEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(ErrorReactionEnum expectedDisplayValue, ErrorReactionEnum actualDisplayValue)
    {
      // This compares the underlying numbers. The members are declared from 8 down to 0, but that
      // order has no effect on the comparison.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
