using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Encoder 1 select enumeration
  /// </summary>
  public enum EncSel1Enum : ushort
  {
    /// <summary>
    /// Resolver connected to X2A
    /// </summary>
    [Description("1 = Resolver an X2A")]
    Resolver = 1,

    /// <summary>
    /// SINCOS/Hiperface connected to X2B
    /// </summary>
    [Description("2 = SINCOS / Hiperface an X2B")]
    Sincos = 2,

    /// <summary>
    /// Other encoder connected to X2B, position data from gate-array
    /// </summary>
    [Description("4 = Anderer Geber X2B, Winkeldaten vom GG")]
    OtherX2B = 4
  }
}
