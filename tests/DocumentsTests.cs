/*
 * Checks XmlSchemaValidator against a small inline schema, with and without the XML signature
 * schema. Also checks that SafeParameterSetDocumentManager refuses saved files once their text is
 * altered. Signed content comes from a real saved SafeParameterSetDocumentV4, whose Signature
 * element is cut out and placed into a document of the inline schema. Every failure to open a file
 * surfaces as DocumentException, with the specific cause as its inner exception.
 */
using System.IO;
using System.Text;
using SafetyTool.Documents;
using SafetyTool.Documents.Xml;
using SafetyTool.Parameters.SafeParameterSet;
using Xunit;

namespace SafetyTool.Tests
{
    /// <summary>
    /// Documents, through the safe parameter set format of the parameters.
    /// </summary>
    public class DocumentsTests
    {
        /// <summary>
        /// A Root holds one int Value, optionally followed by one element from the XML signature
        /// namespace. That element is validated strictly, so it passes only when the validator also
        /// knows the signature schema.
        /// </summary>
        private const string SchemaWithSignature =
            "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema'>" +
            "<xs:element name='Root'><xs:complexType><xs:sequence>" +
            "<xs:element name='Value' type='xs:int' />" +
            "<xs:any namespace='http://www.w3.org/2000/09/xmldsig#' processContents='strict' minOccurs='0' />" +
            "</xs:sequence></xs:complexType></xs:element></xs:schema>";

        [Fact]
        public void ValidatorChecksADocumentAgainstItsSchema()
        {
            var validator = new XmlSchemaValidator(SchemaWithSignature);

            Assert.True(validator.IsValidXmlDocument(Stream("<Root><Value>1</Value></Root>")));
            Assert.False(validator.IsValidXmlDocument(Stream("<Root><Value>one</Value></Root>")));
            // An unclosed root is not well-formed XML and still yields false rather than an
            // exception.
            Assert.False(validator.IsValidXmlDocument(Stream("<Root><Value>1</Value>")));
        }

        [Fact]
        public void SignatureElementIsOnlyKnownWithTheSignatureSchema()
        {
            string file = Harness.TempFile();
            NewDocument().Save(file);
            string signature = File.ReadAllText(file);
            // Cuts the Signature element, from its start tag through its end tag, out of the saved
            // file and places it after Value inside a Root.
            signature = signature.Substring(signature.IndexOf("<Signature"));
            signature = signature.Substring(0, signature.IndexOf("</Signature>") + "</Signature>".Length);
            string signed = "<Root><Value>1</Value>" + signature + "</Root>";

            // Without the signature schema the strict wildcard cannot validate Signature, while
            // passing true adds that schema. A leading "!" is not base64, so an altered
            // SignatureValue is refused even then.
            Assert.False(new XmlSchemaValidator(SchemaWithSignature).IsValidXmlDocument(Stream(signed)));
            Assert.True(new XmlSchemaValidator(SchemaWithSignature, true).IsValidXmlDocument(Stream(signed)));
            Assert.False(new XmlSchemaValidator(SchemaWithSignature, true).IsValidXmlDocument(Stream(signed.Replace("<SignatureValue>", "<SignatureValue>!"))));
        }

        [Fact]
        public void EditedFileAndUnknownVersionAreRefused()
        {
            string file = Harness.TempFile();
            NewDocument().Save(file);
            string text = File.ReadAllText(file);

            // Changing the speed value in the saved text breaks the signature, and the inner
            // message says so.
            File.WriteAllText(file, text.Replace("0x00100000", "0x00200000"));
            DocumentException edited = Assert.Throws<DocumentException>(() => new SafeParameterSetDocumentManager().OpenDocument(file));
            Assert.Contains("signature", edited.InnerException.Message);

            // A file claiming format version 3 is refused, and the message names that version.
            File.WriteAllText(file, text.Replace("Version=\"4\"", "Version=\"3\""));
            DocumentException unknown = Assert.Throws<DocumentException>(() => new SafeParameterSetDocumentManager().OpenDocument(file));
            Assert.Contains("version 3", unknown.InnerException.Message);

            // Replacing the 0x-prefixed module number by a plain 2 is refused as well.
            File.WriteAllText(file, text.Replace("ModuleNumber=\"0x02\"", "ModuleNumber=\"2\""));
            Assert.Throws<DocumentException>(() => new SafeParameterSetDocumentManager().OpenDocument(file));

            // Even a missing file comes back as DocumentException, with FileNotFoundException
            // inside.
            Assert.IsType<FileNotFoundException>(Assert.Throws<DocumentException>(() => new SafeParameterSetDocumentManager().OpenDocument(file + ".missing")).InnerException);
        }

        private static MemoryStream Stream(string text)
        {
            return new MemoryStream(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>
        /// A new Harness is used here only for its communication objects. The set references no
        /// real preconfig GUID.
        /// </summary>
        private static SafeParameterSetDocumentV4 NewDocument()
        {
            var communicationObjects = new Harness().CommunicationObjects;
            return new SafeParameterSetDocumentV4
            {
                ValidationCode = 0x1A2B,
                ReferencedPreConfig = "guid",
                ParameterVersion = "1.2",
                SerialNumberMotorController = "4711",
                SerialNumberSafetyModule = "SM12",
                SafeParameters = new[]
                {
                    new SafeParameterData(communicationObjects.GetCommunicationObjectByName("sls_speed_limit")) { Value = "00100000" },
                    new SafeParameterData(communicationObjects.GetCommunicationObjectByName("brk_enable")) { Value = "00000001" }
                }
            };
        }
    }
}
