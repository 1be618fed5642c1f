using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.BaseUnits.SystemOfUnits;

namespace SafetyTool.BaseUnits
{
  /// <summary>
  /// Interface for a <see cref="IBaseUnitManager"/>.
  /// </summary>
  public interface IBaseUnitManager
  {
    /// <summary>
    /// Gets the <see cref="SystemOfUnits.SystemOfUnitsSettings"/> of this <see cref="BaseUnitManager"/>.
    /// </summary>
    SystemOfUnitsSettings SystemOfUnitsSettings { get; }

    /// <summary>
    /// Gets a particular <see cref="IBaseUnit"/> by its name <paramref name="name"/>.
    /// </summary>
    /// <param name="name">name of the unit</param>
    /// <returns>unit referenced by <paramref name="name"/></returns>
    IBaseUnit GetBaseUnit(string name);
  }
}
