using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.BaseUnits;

namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Digital in mode
  /// </summary>
  public sealed class UInt16DigitalInModeBaseUnit : UInt16BaseUnit<DinModeEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16DigitalInModeBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16DigitalInModeBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value in <see cref="ushort"/> to <see cref="DinModeEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override DinModeEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value above 2 becomes an unnamed
      // DinModeEnum value. DinModeEnum numbers its members implicitly from 0.
      return (DinModeEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="DinModeEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(DinModeEnum displayValue)
    {
      // DinModeEnum is backed by ushort, so the register receives the member's implicit number: 0,
      // 1 or 2.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="DinModeEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(DinModeEnum expectedDisplayValue, DinModeEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
