/*
 * Reads a version 2 preconfig: XmlSchema gives the text of the embedded schema, and OpenDocument
 * fills the Guid and the two object arrays from the parsed XmlDocument, one entry per element in
 * document order. Saving is not supported in this format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SafetyTool.CommunicationObjects.BaseParameter;

namespace SafetyTool.CommunicationObjects.PreConfig
{
    /// <summary>
    /// Preconfig format of version 2, validated with the embedded schema PreConfigV2.xsd.
    /// </summary>
    internal sealed class PreConfigDocumentV2 : PreConfigDocument
    {
        protected override string XmlSchema
        {
            get
            {
                // GetManifestResourceStream gives null when the assembly holds no resource of that
                // name, and the StreamReader constructor then throws ArgumentNullException.
                using (Stream stream = typeof(PreConfigDocumentV2).Assembly.GetManifestResourceStream("SafetyTool.CommunicationObjects.PreConfig.PreConfigV2.xsd"))
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        protected override void OpenDocument(XmlDocument xmlDocument)
        {
            XmlElement root = xmlDocument.DocumentElement;
            this.Guid = root.GetAttribute("Guid");

            var communicationObjects = new List<CommunicationObjectData>();
            // The path is relative to the root, so only elements inside a CommunicationObjects
            // element directly under the root are read; a missing section gives an empty array
            // rather than null.
            foreach (XmlElement node in root.SelectNodes("CommunicationObjects/CommunicationObject"))
            {
                communicationObjects.Add(new CommunicationObjectData(node));
            }

            this.CommunicationObjects = communicationObjects.ToArray();

            var baseCommunicationObjects = new List<BaseCommunicationObjectData>();
            foreach (XmlElement node in root.SelectNodes("BaseCommunicationObjects/BaseCommunicationObject"))
            {
                baseCommunicationObjects.Add(new BaseCommunicationObjectData(node));
            }

            this.BaseCommunicationObjects = baseCommunicationObjects.ToArray();
        }

        protected override XmlDocument Save()
        {
            throw new NotSupportedException();
        }
    }
}
