/*
 * Reads and writes version 4 safe parameter set XML by hand with XmlDocument. OpenDocument reads
 * the root attributes, the two serial numbers under Metadata, and one SafeParameterData per
 * SafeParameter element. Save writes the same structure back, writing numbers as hex with a "0x"
 * prefix, and puts a UTF-8 XML declaration before the root. The hex formats on both sides must
 * match for a saved file to reopen with the same values.
 */
using System;
using System.Security.Cryptography;
using System.Xml;

namespace SafetyTool.Parameters.SafeParameterSet
{
    /// <summary>
    /// Represents the change xml safety parameters with values format
    /// </summary>
    public sealed class SafeParameterSetDocumentV4 : SafeParameterSetDocument
    {
        protected override string XmlSchema
        {
            get { return Resources.SafeParameterSetV4; }
        }

        protected override void OpenDocument(XmlDocument xmlDocument)
        {
            var list = new System.Collections.Generic.List<SafeParameterData>();
            var safeParameterSetRoot = xmlDocument.DocumentElement;

            // get values
            ValidationCode = Convert.ToUInt32(safeParameterSetRoot.Attributes["ValidationCode"].Value, 16);
            // GetAttribute yields an empty string for a missing attribute, so these two values are
            // never null; the ValidationCode read above instead throws when its attribute is
            // absent.
            ReferencedPreConfig = safeParameterSetRoot.GetAttribute("ReferencedPreConfig");
            ParameterVersion = safeParameterSetRoot.GetAttribute("ParameterVersion");
            // SelectSingleNode with a bare name matches only direct children of the root; a
            // missing Metadata or serial number element gives null and the following InnerText
            // access throws.
            var metaData = safeParameterSetRoot.SelectSingleNode("Metadata");
            SerialNumberMotorController = (metaData.SelectSingleNode("SerialNumberMotorController")).InnerText;
            SerialNumberSafetyModule = (metaData.SelectSingleNode("SerialNumberSafetyModule")).InnerText;

            // read safe parameters
			var safeParametersNode = safeParameterSetRoot.SelectSingleNode("SafeParameters");
			// Only direct SafeParameter children are taken, and their file order is kept in
			// SafeParameters.
			var safeParameterList = safeParametersNode.SelectNodes("SafeParameter");

			foreach (XmlElement safeParameterNode in safeParameterList)
			{
				// The constructor parses hex module and object numbers and drops the first two
				// characters of Value, the "0x" prefix.
				list.Add( new SafeParameterData(safeParameterNode) );
			}

            SafeParameters = list.ToArray();

        }

        protected override XmlDocument Save()
        {
            var retVal = new XmlDocument();

            // create root node
            var safeParameterSetRoot = retVal.CreateElement("SafeParameterSet");

            // create root node attributes
            var version = retVal.CreateAttribute( "Version" );
            // Matches the key SafeParameterSetDocumentTemplate registers this format under.
            version.InnerText = "4";
            safeParameterSetRoot.Attributes.Append( version );
            var validationCode = retVal.CreateAttribute( "ValidationCode" );
            // X2 gives at least two uppercase hex digits, e.g. 5 becomes "0x05" and 6719 becomes
            // "0x1A3F"; Convert.ToUInt32 with base 16 accepts the 0x prefix on load, so the value
            // round-trips.
            validationCode.InnerText = string.Format("0x{0:X2}", ValidationCode);
            safeParameterSetRoot.Attributes.Append( validationCode );
            var referencedPreConfig = retVal.CreateAttribute( "ReferencedPreConfig" );
            referencedPreConfig.InnerText = ReferencedPreConfig;
            safeParameterSetRoot.Attributes.Append( referencedPreConfig );
            var parameterVersion = retVal.CreateAttribute( "ParameterVersion" );
            parameterVersion.InnerText = ParameterVersion;
            safeParameterSetRoot.Attributes.Append( parameterVersion );

            // create Metadata node
            var metaData = retVal.CreateElement("Metadata");
            var serialNumberMotorController = retVal.CreateElement( "SerialNumberMotorController" );
            serialNumberMotorController.InnerText = SerialNumberMotorController;
            metaData.AppendChild( serialNumberMotorController );
            var serialNumberSafetyModule = retVal.CreateElement( "SerialNumberSafetyModule" );
            serialNumberSafetyModule.InnerText = SerialNumberSafetyModule;
            metaData.AppendChild( serialNumberSafetyModule );
            safeParameterSetRoot.AppendChild( metaData );

            // create SafeParameter nodes
            var safeParametersNode = retVal.CreateElement("SafeParameters");

			// Elements are written in array order, so reopening the file yields the same order.
			foreach (var safeParameter in SafeParameters)
			{
				var importNode = CreateSafeParameterXmlElement(retVal, safeParameter);
				safeParametersNode.AppendChild(importNode);
			}
			safeParameterSetRoot.AppendChild(safeParametersNode);

            retVal.AppendChild( safeParameterSetRoot );

            // The declaration is inserted after the root is appended so that InsertBefore places
            // it as the document's first node.
            var xmlDeclaration = retVal.CreateXmlDeclaration("1.0", "UTF-8", null);
            retVal.InsertBefore(xmlDeclaration, safeParameterSetRoot);

            return retVal;
        }

		/// <summary>
		/// Builds one SafeParameter element, the inverse of the SafeParameterData(XmlElement)
		/// constructor.
		/// </summary>
		private XmlElement CreateSafeParameterXmlElement(XmlDocument xmlDoc, SafeParameterData safeParameter)
		{
			var safeParameterElement = xmlDoc.CreateElement("SafeParameter");

			var moduleNumber = xmlDoc.CreateAttribute("ModuleNumber");
			// Byte numbers are written as hex, e.g. 10 becomes "0x0A", which Convert.ToByte with
			// base 16 reads back.
			moduleNumber.InnerText = string.Format("0x{0:X2}", safeParameter.ModuleNumber);
			safeParameterElement.Attributes.Append(moduleNumber);

			var objectNumber = xmlDoc.CreateAttribute("ObjectNumber");
			objectNumber.InnerText = string.Format("0x{0:X2}", safeParameter.ObjectNumber);
			safeParameterElement.Attributes.Append(objectNumber);

			var objectName = xmlDoc.CreateAttribute("ObjectName");
			objectName.InnerText = safeParameter.ObjectName;
			safeParameterElement.Attributes.Append(objectName);

			var parameterValue = xmlDoc.CreateAttribute("Value");
			// Value is held without a prefix; the "0x" added here is what Substring(2) strips on
			// load, e.g. "00FF" is written as "0x00FF" and read back as "00FF".
			parameterValue.InnerText = string.Format("0x{0}", safeParameter.Value);
			safeParameterElement.Attributes.Append(parameterValue);

			return safeParameterElement;
		}

    }
}
