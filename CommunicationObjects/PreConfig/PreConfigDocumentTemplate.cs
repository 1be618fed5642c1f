/*
 * Sets up the signed XML template for pre-configuration documents and registers a
 * PreConfigDocumentV2 instance under the version key "2".
 */
using SafetyTool.Documents.Xml;


namespace SafetyTool.CommunicationObjects.PreConfig
{
	internal sealed class PreConfigDocumentTemplate : SignedXmlDocumentTemplate<PreConfigDocument>
    {
		internal PreConfigDocumentTemplate()
        {
			RegisterDocument("2", new PreConfigDocumentV2());
		}
	}
}
