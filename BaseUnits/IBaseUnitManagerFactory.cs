using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.BaseUnits.SystemOfUnits;

namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Interface for a <see cref="IBaseUnitManagerFactory"/>.
  /// </summary>
  public interface IBaseUnitManagerFactory
  {
    /// <summary>
    /// Creates a <see cref="IBaseUnitManager"/> with a particular <see cref="SystemOfUnitsSettings"/>.
    /// </summary>
    /// <param name="systemOfUnitsSettings">system of units settings used for the new base unit manager</param>
    /// <returns>created base unit manager</returns>
    /// <exception cref="System.OutOfMemoryException">Case of memory overflow.</exception>
    /// <exception cref="System.ArgumentException">Invalid value.</exception>
    IBaseUnitManager CreateBaseUnitManager(SystemOfUnitsSettings systemOfUnitsSettings);
  }
}
