using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Digital out enumeration.
  /// Bescchreibung des dout_seln_pc Parameters:
  /// Variablennumerierung gemäß 1.1.1.9
  /// 
  /// In Abhängigkeit der DoutMode hängt die Belegung und somit auch Auswertung der einzelnen Signale mit der englischen
  /// ID DOUT21. DOUT22:42 ab.
  /// </summary>
  /// <remarks>
  /// 0 = unused
  /// 1 = äquivalent
  /// 2 = antivalent
  /// 3 = statisch high zur Generierung von Testpulsen
  /// </remarks>
  public enum DoutModeEnum : ushort
  {
    /// <summary>
    /// DOUT21 or DOUT22:42 are unused
    /// </summary>
    [Description("0 = unused")]
    Unused = 0,

    /// <summary>
    /// DOUT21 or DOUT22:42 are connected equivalent, it's logical 0 in case of an alarm 
    /// </summary>
    [Description("1 = äquivalent")]
    Equivalent = 1,

    /// <summary>
    /// DOUT21 or DOUT22:42 are connected antivalent, it's logical 1 in case of an alarm
    /// </summary>
    [Description("2 = antivalent")]
    Antivalent = 2,

    /// <summary>
    /// DOUT21 or DOUT22:42 are statically high (to generate test pulses)
    /// </summary>
    [Description("3 = statisch high zur Generierung von Testpulsen")]
    StaticHigh = 3
  }
}
