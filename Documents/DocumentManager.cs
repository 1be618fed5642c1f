using System;
using System.Globalization;
using System.IO;
using SafetyTool.Documents.Xml;

namespace SafetyTool.Documents
{
  /// <summary>
  /// Opens document files of one kind through the template that knows their versions.
  /// </summary>
  /// <typeparam name="TKey">Type of the version key under which the template knows its formats.</typeparam>
  /// <typeparam name="TDocument">The kind of document.</typeparam>
  public abstract class DocumentManager<TKey, TDocument> where TDocument : SignedXmlDocument
  {
    /// <summary>
    /// Gets or sets the template that opens the files.
    /// </summary>
    protected SignedXmlDocumentTemplate<TDocument> Template { get; set; }

    /// <summary>
    /// Opens the given file.
    /// </summary>
    /// <param name="filename">The file to open.</param>
    /// <returns>The opened document.</returns>
    /// <exception cref="DocumentException">The file could not be opened; the cause is the inner exception.</exception>
    public TDocument OpenDocument(string filename)
    {
      if (filename == null)
      {
        throw new ArgumentNullException("filename");
      }

      try
      {
        using (FileStream stream = File.OpenRead(filename))
        {
          return this.Template.OpenDocument(stream);
        }
      }
      catch (Exception exception)
      {
        throw new DocumentException(string.Format(CultureInfo.InvariantCulture, "The document {0} could not be opened.", filename), exception);
      }
    }
  }
}
