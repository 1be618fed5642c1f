using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Encoder 2 select enumeration
  /// </summary>
  public enum EncSel2Enum : ushort
  {
    /// <summary>
    /// Other encoder connected to X2B, position data from gate-array
    /// </summary>
    [Description("4 = Anderer Geber X2B, Winkeldaten vom GG")]
    OtherX2B = 4,

    /// <summary>
    /// Incremental encoder connected to X10
    /// </summary>
    [Description("5 = Inkrementalgeber an X10")]
    IncrementalEncoderX10 = 5,

    /// <summary>
    /// None
    /// </summary>
    [Description("6 = keiner")]
    None = 6
  }
}
