using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Brake mode
  /// </summary>
  public sealed class UInt16BrakeModeBaseUnit : UInt16BaseUnit<BrkModeEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16BrakeModeBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16BrakeModeBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="ushort"/> to <see cref="BrkModeEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override BrkModeEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a register value that matches no BrkModeEnum
      // member still passes through as an unnamed enum value.
      return (BrkModeEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="BrkModeEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(BrkModeEnum displayValue)
    {
      // The enum's underlying type is ushort, so this cast never truncates.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="BrkModeEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(BrkModeEnum expectedDisplayValue, BrkModeEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so two unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
