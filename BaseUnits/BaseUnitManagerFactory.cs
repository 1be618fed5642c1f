namespace SafetyTool.BaseUnits
{
    using BaseUnits.SystemOfUnits;

    public sealed class BaseUnitManagerFactory : IBaseUnitManagerFactory
    {
        /// <summary>
        /// Each call builds a new manager, with its factors fixed by the settings passed in.
        /// </summary>
        public IBaseUnitManager CreateBaseUnitManager(SystemOfUnitsSettings systemOfUnitsSettings)
        {
            return new BaseUnitManager(systemOfUnitsSettings);
        }
    }
}
