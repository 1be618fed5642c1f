using System;


namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: boolean value
  /// </summary>
  public sealed class UInt16BoolBaseUnit : UInt16BaseUnit<bool>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16BoolBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/></param>
    internal UInt16BoolBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit
    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="bool"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override bool ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // Any non-zero register value maps to true, so 1 and 2 both read as true.
      return Convert.ToBoolean(deviceValue);
    }

    /// <summary>
    /// Converts the given value in <see cref="bool"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(bool displayValue)
    {
      // true is written as 1 and false as 0, so a register that held 2 reads back as true but is
      // written back as 1.
      return Convert.ToUInt16(displayValue);
    }

    /// <summary>
    /// Tests two values of type <see cref="bool"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(bool expectedDisplayValue, bool actualDisplayValue)
    {
      // The comparison is made after conversion, so device values 1 and 2 compare as equal here.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
