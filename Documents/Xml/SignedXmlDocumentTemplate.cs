using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;

namespace SafetyTool.Documents.Xml
{
  /// <summary>
  /// Opens signed documents of one kind, picking the document class by the <c>Version</c> attribute
  /// of the file's root element.
  /// </summary>
  /// <typeparam name="TDocument">The kind of document.</typeparam>
  public abstract class SignedXmlDocumentTemplate<TDocument> where TDocument : SignedXmlDocument
  {
    private readonly Dictionary<string, TDocument> documents = new Dictionary<string, TDocument>();

    /// <summary>
    /// Registers the document class that reads files of the given version.
    /// </summary>
    /// <param name="version">The value of the root's Version attribute.</param>
    /// <param name="document">An instance of the document class.</param>
    protected void RegisterDocument(string version, TDocument document)
    {
      this.documents.Add(version, document);
    }

    /// <summary>
    /// Opens a document from the given stream as a new instance of the class registered for its
    /// version.
    /// </summary>
    /// <param name="stream">A seekable stream holding the file.</param>
    /// <returns>The opened document.</returns>
    /// <exception cref="DocumentException">The version is unknown, or the file is not valid or not correctly signed.</exception>
    public TDocument OpenDocument(Stream stream)
    {
      if (stream == null)
      {
        throw new ArgumentNullException("stream");
      }

      string version;
      using (XmlReader reader = XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false, XmlResolver = null }))
      {
        reader.MoveToContent();
        version = reader.GetAttribute("Version");
      }

      TDocument registeredDocument;
      if (version == null || !this.documents.TryGetValue(version, out registeredDocument))
      {
        throw new DocumentException(string.Format(CultureInfo.InvariantCulture, "The document version {0} is not supported.", version));
      }

      var document = (TDocument)Activator.CreateInstance(registeredDocument.GetType(), true);
      document.Open(stream);
      return document;
    }
  }
}
