/*
 * Checks an XML stream against a schema supplied as text, optionally together with an embedded
 * signature schema. The constructor builds one set of reader settings holding the schemas. Each
 * call to IsValidXmlDocument attaches a handler to those settings, loads the stream into an
 * XmlDocument, and detaches the handler afterwards. Any warning or error ends validation and
 * yields false.
 */
using System;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Schema;
using log4net;

namespace SafetyTool.Documents.Xml
{
  public sealed class XmlSchemaValidator
  {
    private static readonly ILog Log = LogManager.GetLogger (MethodBase.GetCurrentMethod ().DeclaringType);

    private readonly XmlReaderSettings settings;

    public XmlSchemaValidator (string xmlSchema)
      : this (xmlSchema, false)
    {
    }

    public XmlSchemaValidator (string xmlSchema, bool signatureSchemaEnabled)
    {
      if (xmlSchema == null)
      {
        throw new ArgumentNullException ("xmlSchema");
      }

      settings = new XmlReaderSettings ();
      settings.ValidationType = ValidationType.Schema;
      // Warnings are reported too, and the handler below treats them as failures exactly like
      // errors.
      settings.ValidationFlags = XmlSchemaValidationFlags.ReportValidationWarnings | XmlSchemaValidationFlags.ProcessIdentityConstraints;

      settings.Schemas.Add (null, XmlReader.Create (new StringReader (xmlSchema)));

      if (signatureSchemaEnabled)
      {
        // Add signature Schema
        XmlReaderSettings signatureSettings = new XmlReaderSettings { ValidationType = ValidationType.Schema, ProhibitDtd = false };
        signatureSettings.XmlResolver = null;

        XmlReader signatureReader = XmlReader.Create (new StringReader (Resources.xmldsig_core_schema), signatureSettings);
        settings.Schemas.Add (null, signatureReader);
      }
    }

    public bool IsValidXmlDocument (Stream xmlFileStream)
    {
      if (xmlFileStream == null)
      {
        throw new ArgumentNullException ("xmlFileStream");
      }

      // The stream must be seekable, and validation always starts from its beginning.
      xmlFileStream.Position = 0;

      ValidationEventHandler handler = (o, args) =>
      {
        if (args.Severity == XmlSeverityType.Warning || args.Severity == XmlSeverityType.Error)
        {
          string errorMessage = string.Format ("Validation aborted because of {0} '{1}'", args.Severity, args.Message);
          Log.Error (errorMessage);

          // Throwing here stops loading at the first issue; the exception surfaces from doc.Load
          // and is caught below.
          throw new XmlSchemaValidationException (errorMessage);
        }
      };

      settings.ValidationEventHandler += handler;
      XmlTextReader textReader = new XmlTextReader (xmlFileStream);
      textReader.XmlResolver = null;
      XmlReader reader = XmlReader.Create (textReader, settings);
      try
      {
        XmlDocument doc;

        try
        {
          doc = new XmlDocument ();
          doc.Load (reader);
        }
        catch (XmlException exception)
        {
          Log.Error ("Error loading xml document.", exception);
          return false;
        }
        catch (XmlSchemaValidationException exception)
        {
          Log.Error ("Xmldocument is not valid.", exception);
          return false;
        }
      }
      finally
      {
        // Removing the handler keeps handlers from piling up on the shared settings across calls.
        settings.ValidationEventHandler -= handler;
      }
      // Reached only when loading finished without warnings or errors; other exception types
      // propagate to the caller.
      return true;
    }
  }
}
