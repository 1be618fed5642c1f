using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Enum for error reactions.
  /// </summary>
  public enum ErrorReactionEnum : uint
  {
    /// <summary>
    /// Demand SBC + STO + DOUT21 to low
    /// </summary>
    [Description("Anforderung SBC + STO + DOUTxx = 0")]
    SBCSTOResetO = 8,
    /// <summary>
    /// Demand SBC + STO
    /// </summary>
    [Description("Anforderung SBC + STO")]
    SBCSTO = 7,
    /// <summary>
    /// Demand STO
    /// </summary>
    [Description("Anforderung STO")]
    STO = 6,
    /// <summary>
    /// Demand SBC SS1
    /// </summary>
    [Description("Anforderung SBC SS1")]
    SBCSS1 = 5,
    /// <summary>
    /// Demand SS1
    /// </summary>
    [Description("Anforderung SS1")]
    SS1 = 4,
    /// <summary>
    /// Demand SS2
    /// </summary>
    [Description("Anforderung SS2")]
    SS2 = 3,
    /// <summary>
    /// Warning Generation
    /// </summary>
    [Description("Generierung einer Warnung, keine weitere Reaktion")]
    Warning = 2,
    /// <summary>
    /// No reaction
    /// </summary>
    [Description("Keine Reaktion, nur Eintrag in Fehlerspeicher")]
    NoneLogging = 1,
    /// <summary>
    /// No logging
    /// </summary>
    [Description("Keine Reaktion, kein Eintrag in Fehlerspeicher")]
    None = 0,
  }
}
