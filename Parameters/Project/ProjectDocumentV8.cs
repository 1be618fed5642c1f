/*
 * Reads and writes version 8 project documents by round-tripping through XmlSerializer and the
 * SafetyToolProject class. OpenDocument saves the given XmlDocument into a memory stream,
 * deserializes it into SafetyToolProject and copies its fields onto this document. Save does the
 * reverse: it builds a SafetyToolProject from the same fields, serializes it, then reloads the
 * bytes as a new XmlDocument.
 */
using System;
using System.Xml;
using System.IO;
using System.Xml.Schema;

namespace SafetyTool.Parameters.Project
{
    /// <summary>
    /// Represents the change xml safety parameters with values format
    /// </summary>
    public sealed class ProjectDocumentV8 : ProjectDocument
    {
        protected override string XmlSchema
        {
            get { return Resources.SafetyToolProjectV8; }
        }

        protected override void OpenDocument(XmlDocument xmlDocument)
        {
            var serializer = CreateXmlSerializer();
            using (var stream = new MemoryStream())
            {
                xmlDocument.Save(stream);
                var sr = new StreamReader(stream);
                // Saving left the position at the end of the stream, so it must be rewound before
                // the reader deserializes, or no XML is read.
                stream.Position = 0;
                var project = (SafetyToolProject)serializer.Deserialize(sr);
                this.Revision = project.Revision;
                this.ParameterVersion = project.ParameterVersion;
                this.ReferencedPreConfig = project.ReferencedPreConfig;
                this.History = project.History;
                this.Parameters = project.Parameters;
                sr.Close();
            }
        }

        protected override XmlDocument Save()
        {
            // Version is fixed to "8", the key ProjectDocumentTemplate registers this format
            // under.
            var project = new SafetyToolProject
            {
                Version = "8",
                Revision = this.Revision,
                ParameterVersion = this.ParameterVersion,
                ReferencedPreConfig = this.ReferencedPreConfig,
                History = this.History,
                Parameters = this.Parameters
            };
        
            var serializer = CreateXmlSerializer();
            using (var stream = new MemoryStream())
            using (var sw = new StreamWriter(stream))
            {
                serializer.Serialize(sw,project);
                var doc = new XmlDocument();
                // Rewind so Load parses the serialized XML from its first byte.
                stream.Seek(0, SeekOrigin.Begin);
                doc.Load(stream);
                sw.Close();
                return doc;
            }
        }
    }
}
