using SafetyTool.Documents;
using SafetyTool.Documents.Xml;

namespace SafetyTool.Parameters.SafeParameterSet
{
    /// <summary>
    /// Template of the safety config format management.
    /// </summary>
    internal sealed class SafeParameterSetDocumentTemplate
        : SignedXmlDocumentTemplate<SafeParameterSetDocument>
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        internal SafeParameterSetDocumentTemplate()
        {
            //Register the default document formats
            RegisterDocument("4", new SafeParameterSetDocumentV4());
        }
	}
}
