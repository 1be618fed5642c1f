using SafetyTool.BaseUnits.DataTypes;


namespace SafetyTool.BaseUnits.UInt32
{
  /// <summary>
  /// <b>UInt32</b> quantity of type revision
  /// </summary>
  public sealed class UInt32RevisionBaseUnit : UInt32BaseUnit<Revision>
  {
    /// <summary>
    /// Constructor of <see cref="UInt32RevisionBaseUnit"/>
    /// </summary>
    /// <param name="index">see <see cref="BaseUnit{T,U}.Index"/>></param>
    /// <param name="name">see <see cref="BaseUnit{T,U}.Name"/>></param>
    /// <param name="resolution">see <see cref="BaseUnit{T,U}.Resolution"/>></param>
    internal UInt32RevisionBaseUnit(int index, string name, decimal resolution)
      : base(index, name, resolution, 1)
    {
    }

    #region Public methods of IBaseUnit

    /// <summary>
    /// Converts the given value of <see cref="uint"/> to <see cref="Revision"/>.
    /// </summary>
    /// <param name="deviceValue">value to convert</param>
    /// <returns>converted value</returns>
    public override Revision ConvertDeviceToDisplayValue(uint deviceValue)
    {
      // The high 16 bits become Main and the low 16 bits become Sub. For example, 0x00020005 gives
      // Main 2 and Sub 5.
      return new Revision((ushort)((deviceValue & 0xFFFF0000) >> 16), (ushort)(deviceValue & 0x0000FFFF));
    }

    /// <summary>
    /// Converts the given value in <see cref="Revision"/> to <see cref="uint"/>.
    /// </summary>
    /// <param name="displayValue">value to convert</param>
    /// <returns>converted value</returns>
    public override uint ConvertDisplayToDeviceValue(Revision displayValue)
    {
      // This packs the value back in the same layout: Main is shifted into the high word and Sub
      // is ORed into the low word. Main 2 and Sub 5 give 0x00020005 again.
      return ((uint)displayValue.Main << 16) | ((uint)displayValue.Sub);
    }

    /// <summary>
    /// Tests two values of type <see cref="Revision"/> for equality.
    /// </summary>
    /// <param name="expectedDisplayValue">first value</param>
    /// <param name="actualDisplayValue">second value</param>
    /// <returns><b>true</b> if both values are equal, otherwise <b>false</b>.</returns>
    public override bool AreEqual(Revision expectedDisplayValue, Revision actualDisplayValue)
    {
      // The result depends on how Revision defines the == operator.
      return expectedDisplayValue == actualDisplayValue;
    }
    #endregion
  }
}
