using SafetyTool.BaseUnits.DataTypes;

namespace SafetyTool.BaseUnits.UInt16
{
  /// <summary>
  /// <b>UInt16</b> quantity: Test pulse selection
  /// </summary>
  public sealed class UInt16TestPulseBaseUnit : UInt16BaseUnit<PulseSelEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt16TestPulseBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt16TestPulseBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value in <see cref="ushort"/> to <see cref="PulseSelEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override PulseSelEnum ConvertDeviceToDisplayValue(ushort deviceValue)
    {
      // This is a plain cast with no range check, so a value that matches no PulseSelEnum member
      // is returned as an unnamed value.
      return (PulseSelEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="PulseSelEnum"/> to <see cref="ushort"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override ushort ConvertDisplayToDeviceValue(PulseSelEnum displayValue)
    {
      // The value is written as the enum's number. The cast assumes that PulseSelEnum fits in a
      // ushort.
      return (ushort)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="PulseSelEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(PulseSelEnum expectedDisplayValue, PulseSelEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
