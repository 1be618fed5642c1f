using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Advanced logic function select
  /// </summary>
  public enum AlfFuncSelEnum : ushort
  {
    /// <summary>
    /// NoFunction (OUT = 0)
    /// </summary>
    [Description("unbenutzt (OUT = 0)")]
    NotUsed = 0,

    /// <summary>
    /// Logic 1 (Out = 1)
    /// </summary>
    [Description("Logisch 1 (OUT = 1)")]
    LogicOn = 1,

    /// <summary>
    /// Buffer (OUT = IN)
    /// </summary>
    [Description("Identität (OUT = IN)")]
    OutEqIn = 2,

    /// <summary>
    /// Buffer with On- and OffDelay
    /// </summary>
    [Description("Identität mit Ein- und Ausschaltverzögerung")]
    OutEqInDelayed = 3,
 
    /// <summary>
    /// Monoflop, edge-triggered
    /// </summary>
    [Description("MonoFlop flankengetriggert")]
    MonoFlop = 4,

    /// <summary>
    /// Flipflop with On- and Offdelay
    /// </summary>
    [Description("FlipFlop mit Ein- und Ausschaltverzögerung")]
    FlipFlop = 5,
  }
}
