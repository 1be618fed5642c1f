using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace SafetyTool.Documents.Xml
{
  /// <summary>
  /// Base of an XML document that carries an enveloped XML signature: the signature is written when
  /// the document is saved and checked when it is opened.
  /// </summary>
  public abstract class SignedXmlDocument
  {
    /// <summary>
    /// Gets the schema that a file of this document format must satisfy.
    /// </summary>
    protected abstract string XmlSchema { get; }

    /// <summary>
    /// Fills this document from a file that has passed the schema and signature checks.
    /// </summary>
    /// <param name="xmlDocument">The opened file.</param>
    protected abstract void OpenDocument(XmlDocument xmlDocument);

    /// <summary>
    /// Builds the unsigned XML form of this document.
    /// </summary>
    /// <returns>The XML form of this document.</returns>
    protected abstract XmlDocument Save();

    /// <summary>
    /// Signs this document and writes it to the given file.
    /// </summary>
    /// <param name="filename">The file to write.</param>
    public void Save(string filename)
    {
      if (filename == null)
      {
        throw new ArgumentNullException("filename");
      }

      XmlDocument xmlDocument = this.Save();

      // The key travels in the signature's KeyInfo, so the signature shows edits made without
      // signing again, and no more.
      using (RSA key = RSA.Create())
      {
        var signedXml = new SignedXml(xmlDocument) { SigningKey = key };
        var reference = new Reference(string.Empty);
        reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
        signedXml.AddReference(reference);
        signedXml.KeyInfo = new KeyInfo();
        signedXml.KeyInfo.AddClause(new RSAKeyValue(key));
        signedXml.ComputeSignature();
        xmlDocument.DocumentElement.AppendChild(xmlDocument.ImportNode(signedXml.GetXml(), true));
      }

      xmlDocument.Save(filename);
    }

    /// <summary>
    /// Validates the given stream against <see cref="XmlSchema"/>, checks its signature and fills
    /// this document from it.
    /// </summary>
    /// <param name="stream">A seekable stream holding the file.</param>
    /// <exception cref="DocumentException">The file is not valid or its content does not match its signature.</exception>
    internal void Open(Stream stream)
    {
      if (!new XmlSchemaValidator(this.XmlSchema, true).IsValidXmlDocument(stream))
      {
        throw new DocumentException("The document does not match the schema of its version.");
      }

      stream.Position = 0;
      var xmlDocument = new XmlDocument { XmlResolver = null };
      xmlDocument.Load(stream);

      XmlNodeList signatures = xmlDocument.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
      if (signatures.Count != 1)
      {
        throw new DocumentException("The document does not carry exactly one signature.");
      }

      var signedXml = new SignedXml(xmlDocument);
      signedXml.LoadXml((XmlElement)signatures[0]);
      if (!signedXml.CheckSignature())
      {
        throw new DocumentException("The content of the document does not match its signature.");
      }

      this.OpenDocument(xmlDocument);
    }
  }
}
