using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Acceleration units
  /// </summary>
  public enum AccUnitsEnum : ushort
  {
    /// <summary>
    /// Not used
    /// </summary>
    [Description("Nicht definiert")]
    Undefined = 0,
    /// <summary>
    /// Revolution per second squared (1/s²)
    /// </summary>
    [Description("Umdrehung pro Quadratsekunde")]
    RevolutionPerSecondSquared = 1,   // 1/s²
    /// <summary>
    /// Revolution per second per minute (1/(s*min))
    /// </summary>
    [Description("Umdrehung pro Sekunde pro Minute")]
    RevolutionPerMinutePerSecond = 2, // 1/(s*min)
    /// <summary>
    /// Degree per second squared (°/s²)
    /// </summary>
    [Description("Grad pro Quadratsekunde")]
    DegreePerSecondSquared = 3,       // °/s²
    /// <summary>
    /// Meter per second squared (m/s²)
    /// </summary>
    [Description("Meter pro Quadratsekunde")]
    MeterPerSecondSquared = 4,        // m/s²
    /// <summary>
    /// Millimeter per second squared (mm/s²)
    /// </summary>
    [Description("Millimeter pro Quadratsekunde")]
    MillimeterPerSecondSquared = 5,   // mm/s²
    /// <summary>
    /// Micrometer per second squared (um/s²)
    /// </summary>
    [Description("Micrometer pro Quadratsekunde")]
    MicrometerPerSecondSquared = 6,   // um/s²
    /// <summary>
    /// Inch per second squared (inch/s²)
    /// </summary>
    [Description("Inch pro Quadratsekunde")]
    InchPerSecondSquared = 7,         // inch/s²
    /// <summary>
    /// User defined (Anwender)
    /// </summary>
    [Description("Benutzerdefiniert")]
    UserDefined = 8,                 // Anwender
    /// <summary>
    /// Radian per second squared (rad/s²)
    /// </summary>
    [Description("Radiant pro Quadratsekunde")]
    RadianPerSecondSquared = 9,       // rad/s²
  }
}
