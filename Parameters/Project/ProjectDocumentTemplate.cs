using SafetyTool.Documents.Xml;

namespace SafetyTool.Parameters.Project
{
    /// <summary>
    /// Template of the safety config format management.
    /// </summary>
    internal sealed class ProjectDocumentTemplate
        : SignedXmlDocumentTemplate<ProjectDocument>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ProjectDocumentTemplate()
        {
            // Register the format versions that are known
            RegisterDocument("8", new ProjectDocumentV8());
        }
    }
}
