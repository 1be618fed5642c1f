using SafetyTool.Documents;

namespace SafetyTool.Parameters.Project
{
    /// <summary>
    /// Manages project documents keyed by string; its template maps format "8" to
    /// ProjectDocumentV8.
    /// </summary>
    internal sealed class ProjectDocumentManager : DocumentManager<string, ProjectDocument>
    {
        /// <summary>
        /// Initializes a new instance of the ProjectDocumentManager class.
        /// </summary>
        public ProjectDocumentManager()
        {
            Template = new ProjectDocumentTemplate();
        }
    }
}
