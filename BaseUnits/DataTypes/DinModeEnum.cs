using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Digital input enumeration
  /// </summary>
  public enum DinModeEnum : ushort
  {
    /// <summary>
    /// DIN31 or DIN 01 or DIN02 are unused
    /// </summary>
    [Description("0 = unused")]
    Unused,

    /// <summary>
    /// DIN31 or DIN 01 or DIN02 are equivalent
    /// </summary>
    [Description("1 = äquivalent")]
    Equivalent,

    /// <summary>
    /// DIN31 or DIN 01 or DIN02 are antivalent
    /// </summary>
    [Description("2 = antivalent")]
    Antivalent
  }
}
