namespace SafetyTool.Parameters
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// One entry of a project's history: the revision that was saved, by whom, why and when.
    /// </summary>
    public sealed class Checkpoint
    {
        [XmlAttribute("Revision")]
        public uint Revision { get; set; }

        [XmlAttribute("User")]
        public string User { get; set; }

        [XmlAttribute("Description")]
        public string Description { get; set; }

        [XmlAttribute("Time")]
        public DateTime Time { get; set; }
    }
}
