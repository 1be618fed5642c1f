using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Units of position
  /// </summary>
  public enum PosUnitsEnum : ushort
  {
    /// <summary>
    /// Undefined (not used)
    /// </summary>
    [Description("Nicht definiert")]
    Undefined = 0,
    /// <summary>
    /// Revolution (Umdrehungen)
    /// </summary>
    [Description("Umdrehung")]
    Revolution = 1,
    /// <summary>
    /// Degree (Grad)
    /// </summary>
    [Description("Grad")]
    Degree = 2,
    /// <summary>
    /// Meter (Meter)
    /// </summary>
    [Description("Meter")]
    Meter = 3,
    /// <summary>
    /// Millimeter (Millimeter)
    /// </summary>
    [Description("Millimeter")]
    Millimeter = 4,
    /// <summary>
    /// Micrometer (micrometer)
    /// </summary>
    [Description("Micrometer")]
    Micrometer = 5,
    /// <summary>
    /// Inch (Zoll)
    /// </summary>
    [Description("Inch")]
    Inch = 6,
    /// <summary>
    /// User defined (Anwender)
    /// </summary>
    [Description("Benutzerdefiniert")]
    UserDefined = 7,
    /// <summary>
    /// Radian (Radiant)
    /// </summary>
    [Description("Radiant")]
    Radian = 8
  }
}
