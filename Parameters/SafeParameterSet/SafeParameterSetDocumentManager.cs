using SafetyTool.Documents;

namespace SafetyTool.Parameters.SafeParameterSet
{
    /// <summary>
    /// Manages safe parameter set documents keyed by string; its template maps format "4" to
    /// SafeParameterSetDocumentV4.
    /// </summary>
    public sealed class SafeParameterSetDocumentManager : DocumentManager<string, SafeParameterSetDocument>
    {
        /// <summary>
        /// Initializes a new instance of the SafeParameterSetDocumentManager class.
        /// </summary>
        public SafeParameterSetDocumentManager()
        {
            // Default template
            Template = new SafeParameterSetDocumentTemplate();
        }
    }
}
