/*
 * Holds the fields shared by safe parameter set formats; version-specific subclasses such as
 * SafeParameterSetDocumentV4 fill them on open and write them on save.
 */
using SafetyTool.Documents.Xml;

namespace SafetyTool.Parameters.SafeParameterSet
{
    public abstract class SafeParameterSetDocument : SignedXmlDocument
    {
        public uint ValidationCode { get; set; }

        public string ReferencedPreConfig { get; set; }

        public string ParameterVersion { get; set; }

        public string SerialNumberMotorController { get; set; }

        public string SerialNumberSafetyModule { get; set; }

        public SafeParameterData[] SafeParameters { get; set; }
        
        /// <summary>
        /// Linear search on exact, case-sensitive ObjectName; the first match wins, and no match
        /// throws MissingParameterException instead of returning null.
        /// </summary>
        public SafeParameterData GetParameterByName( string name )
        {
            foreach( SafeParameterData data in SafeParameters )
            {
                if( data.ObjectName == name )
                {
                    return data;
                }
            }
            throw new MissingParameterException( name );
        }                
    }
}
