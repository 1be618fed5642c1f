using SafetyTool.CommunicationObjects.BaseParameter;
using SafetyTool.Documents.Xml;

namespace SafetyTool.CommunicationObjects.PreConfig
{
    /// <summary>
    /// Base of the preconfig formats: the device's object list, identified by a Guid.
    /// </summary>
    internal abstract class PreConfigDocument : SignedXmlDocument
    {
        internal string Guid { get; set; }

        /// <summary>
        /// The communication objects in document order.
        /// </summary>
        internal CommunicationObjectData[] CommunicationObjects { get; set; }

        internal BaseCommunicationObjectData[] BaseCommunicationObjects { get; set; }
    }
}
