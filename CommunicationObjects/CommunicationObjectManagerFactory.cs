using System.IO;
using SafetyTool.BaseUnits;

namespace SafetyTool.CommunicationObjects
{
    public sealed class CommunicationObjectManagerFactory : ICommunicationObjectManagerFactory
    {
        /// <summary>
        /// Each call builds a new manager from the preconfig that ships inside the library.
        /// </summary>
        /// <exception cref="InitializationException">The preconfig can't be read or names a unit the base unit manager doesn't know.</exception>
        public ICommunicationObjectManager CreateCommunicationObjectManager(IBaseUnitManager baseUnitManager)
        {
            using (Stream preConfig = typeof(CommunicationObjectManager).Assembly.GetManifestResourceStream(CommunicationObjectManager.PreConfigResourceName))
            {
                return new CommunicationObjectManager(baseUnitManager, preConfig);
            }
        }
    }
}
