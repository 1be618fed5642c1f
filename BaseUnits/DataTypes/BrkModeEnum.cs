using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Brake mode enumeration.
  /// Beschreibung des brk_mode Parameters:
  /// In Abhängigkeit des BrkMode wird festgelegt, wie die Signale DOUT21. DOUT22:42 in den Systemalarmzuständen und
  /// im Alarmzustand des Paares Dout auf den Signalpegel logisch 0 gesetzt wird.
  /// </summary>
  /// <remarks>
  /// 0: DOUT21. DOUT22:42 sind unbenutzt
  /// 1: DOUT21. DOUT22:42 sind äquivalent geschaltet, sie wird logisch 0 im Alarmfall
  /// 3: DOUT21. DOUT22:42 sind statisch High zur Generierung von Testpulsen
  /// </remarks>
  public enum BrkModeEnum : ushort
  {
    /// <summary>
    /// DOUT21. DOUT22:42 are unused
    /// </summary>
    [Description("0 = unused")]
    Unused = 0,

    /// <summary>
    /// DOUT21. DOUT22:42 are connected equivalent, it's logical 0 in case of an alarm 
    /// </summary>
    [Description("1 = äquivalent")]
    Equivalent = 1,

    /// <summary>
    /// DOUT21. DOUT22:42 are statically high (to generate test pulses)
    /// </summary>
    [Description("3 = statisch high zur Generierung von Testpulsen")]
    StaticHigh = 3
  }
}
