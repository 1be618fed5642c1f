using System.Xml.Serialization;
using SafetyTool.Documents.Xml;

namespace SafetyTool.Parameters.Project
{
    /// <summary>
    /// Base of the project document formats: the project's revision and history, the parameter
    /// version and preconfig it was made for, and the stored parameters.
    /// </summary>
    public abstract class ProjectDocument : SignedXmlDocument
    {
        public uint Revision { get; set; }

        public string ParameterVersion { get; set; }

        public string ReferencedPreConfig { get; set; }

        public Checkpoint[] History { get; set; }

        public ParameterStore.ParameterStore[] Parameters { get; set; }

        /// <summary>
        /// Creates the serializer that maps a project file onto <see cref="SafetyToolProject"/>.
        /// </summary>
        protected XmlSerializer CreateXmlSerializer()
        {
            return new XmlSerializer(typeof(SafetyToolProject));
        }
    }
}
