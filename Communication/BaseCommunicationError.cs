/*
 * Maps 32-bit error codes to named error objects with German descriptions. A static constructor
 * builds a shared dictionary of eight known codes once, before first use. GetCommunicationError
 * answers each lookup from that table, or builds an UNKNOWN_ERROR_MOTORCONTROLLER object carrying
 * the requested code when the code is not registered. The constructor and the property setters are
 * private, so callers cannot change instances.
 */
using System.Collections.Generic;

namespace SafetyTool.Communication
{
    internal sealed class BaseCommunicationError : ICommunicationError
    {
        static BaseCommunicationError()
        {
            // The dictionary must exist before the first RegisterCommunicationError call, which
            // adds to it directly. A duplicate code in the list would make Add throw and fail the
            // type initializer.
            CommunicationErrors = new Dictionary<uint, BaseCommunicationError>();
            RegisterCommunicationError(0x00000002, "ERROR_VALUE_LOWER_THAN_LIMIT_DENIED", "Daten sind kleiner als die untere Grenze, Daten wurden nicht geschrieben");
            RegisterCommunicationError(0x00000003, "ERROR_VALUE_HIGHER_THAN_LIMIT_DENIED", "Daten sind größer als die obere Grenze, Daten wurden nicht geschrieben");
            RegisterCommunicationError(0x00000004, "ERROR_VALUE_LOWER_THAN_LIMIT_CONVERTED", "Daten sind kleiner als die untere Grenze, die Daten wurden auf die untere Grenze beschränkt und anschließend übernommen");
            RegisterCommunicationError(0x00000005, "ERROR_VALUE_HIGHER_THAN_LIMIT_CONVERTED", "Daten sind größer als die obere Grenze, die Daten wurden auf die obere Grenze beschränkt und anschließend übernommen");
            RegisterCommunicationError(0x00000008, "ERROR_VALUE_OUT_OF_LIMIT", "Daten sind außerhalb des gültigen Wertebereiches und wurden nicht geschrieben");
            RegisterCommunicationError(0x00000009, "ERROR_VALUE_ACTUAL_OUT_OF_LIMIT", "Daten sind momentan außerhalb des gültigen Wertebereiches und wurden nicht geschrieben");
            RegisterCommunicationError(0x00040000, "ERROR_OBJECT_UNKNOWN", "Das gewünschte Kommunikationsobjekt existiert nicht");
            RegisterCommunicationError(0x00050000, "ERROR_WRITE_PERMITTED", "Das Kommunikationsobjekt darf nicht geschrieben werden");
        }


        private BaseCommunicationError(uint id, string name, string description)
        {
            this.Id = id;
            this.Name = name;
            this.Description = description;
        }


        public uint Id { get; private set; }

        public string Name { get; private set; }

        public string Description { get; private set; }


        private static readonly Dictionary<uint, BaseCommunicationError> CommunicationErrors;

        private static void RegisterCommunicationError(uint id, string name, string description)
        {
            CommunicationErrors.Add(id, new BaseCommunicationError(id, name, description));
        }

        /// <summary>
        /// Known codes return the same shared instance on every call, but an unknown code yields a
        /// new object each time, so compare Id rather than references. For example, 0x00040000
        /// gives ERROR_OBJECT_UNKNOWN, while 0x00000001 is not registered and becomes
        /// UNKNOWN_ERROR_MOTORCONTROLLER with Id 1.
        /// </summary>
        internal static BaseCommunicationError GetCommunicationError(uint errorId)
        {
            if (CommunicationErrors.ContainsKey(errorId))
            {
                return CommunicationErrors[errorId];
            }

            return new BaseCommunicationError(errorId, "UNKNOWN_ERROR_MOTORCONTROLLER", "Unbekannter Fehler");
        }
    }
}
