using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt32
{
  /// <summary>
  /// <b>UInt32</b> quantity of type sensor type
  /// </summary>
  public sealed class UInt32SensorTypeBaseUnit : UInt32BaseUnit<SensorTypeEnum>
  {
    /// <summary>
    /// Constructor of <see cref="UInt32SensorTypeBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/></param>
    internal UInt32SensorTypeBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="uint"/> to <see cref="SensorTypeEnum"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override SensorTypeEnum ConvertDeviceToDisplayValue(uint deviceValue)
    {
      // This is a plain cast with no range check, so a value that matches no SensorTypeEnum member
      // is returned as an unnamed value.
      return (SensorTypeEnum)deviceValue;
    }

    /// <summary>
    /// Converts the given value in <see cref="SensorTypeEnum"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override uint ConvertDisplayToDeviceValue(SensorTypeEnum displayValue)
    {
      // The sensor type is written as its underlying number. The cast assumes that SensorTypeEnum
      // fits in a uint.
      return (uint)displayValue;
    }

    /// <summary>
    /// Tests two values of type <see cref="SensorTypeEnum"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(SensorTypeEnum expectedDisplayValue, SensorTypeEnum actualDisplayValue)
    {
      // This compares the underlying numbers, so unnamed values are equal when their numbers
      // match.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
