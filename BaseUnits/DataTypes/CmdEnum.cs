using System.ComponentModel;

namespace SafetyTool.BaseUnits.DataTypes
{
  /// <summary>
  /// Command enumeration
  /// </summary>
  public enum CmdEnum : uint
  {
    /// <summary>
    /// None
    /// </summary>
    [Description("Kein Kommando")]
    None = 0,

    /// <summary>
    /// Reset
    /// </summary>
    [Description("Reset (RESET)")]
    Reset = 1380275013,

    /// <summary>
    /// Acknowledge Errors
    /// </summary>
    [Description("Fehler quittieren (FQT)")]
    AcknowledgeError = 541479252,

    /// <summary>
    /// Save Parameters
    /// </summary>
    [Description("Parameter sichern (SAVE)")]
    SaveParameters = 1396790853,

    /// <summary>
    /// Load Parameters
    /// </summary>
    [Description("Parameter laden (LOAD)")]
    LoadParameters = 1280262468,

    /// <summary>
    /// Load Default Parameters
    /// </summary>
    [Description("Defaultparameter laden (PROP)")]
    LoadDefaults = 1229867348
  }
}
