/*
 * XmlSerializer shape of a project file: four scalar values become attributes of the root element,
 * while History and Parameters are written as child arrays.
 */
using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;
using SafetyTool.Parameters.ParameterStore;


namespace SafetyTool.Parameters.Project
{
    public sealed class SafetyToolProject
    {
        /// <summary>
        /// ProjectDocumentV8.Save sets this to "8"; deserializing ignores it.
        /// </summary>
        [XmlAttribute("Version")]
        public string Version { get; set; }

        [XmlAttribute("Revision")]
        public uint Revision { get; set; }

        [XmlAttribute("ParameterVersion")]
        public string ParameterVersion { get; set; }

        [XmlAttribute("ReferencedPreConfig")]
        public string ReferencedPreConfig { get; set; }

        public Checkpoint[] History { get; set; }

        public ParameterStore.ParameterStore[] Parameters { get; set; }
    }
}
