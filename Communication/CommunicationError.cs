/*
 * Translates 16-bit status codes into named CommunicationError objects with English descriptions.
 * The static constructor fills a private dictionary with codes 0 to 23 and 101 to 104 once, before
 * first use, and GetCommunicationError serves lookups from it. An unregistered code produces a
 * fresh object named UNKNOWN_ERROR_SAFETYMODULE. The table also holds statuses that are not
 * failures, such as B_ST_OK (1) and B_ST_COMMH_RESP_COMPLETE (103), so a result from this lookup
 * does not by itself mean something failed.
 */
using System.Collections.Generic;

namespace SafetyTool.Communication
{
    internal sealed class CommunicationError : ICommunicationError
    {
        /// <summary>
        /// The key is a ushort so it matches the GetCommunicationError parameter, and each entry's
        /// key equals the Id stored in its value.
        /// </summary>
        private static readonly Dictionary<ushort, CommunicationError> communicationErrors;

        static CommunicationError()
        {
            // Codes 24 to 100 are left unregistered, so they and every code above 104 fall through
            // to the unknown case. Adding a key twice would throw and fail the type initializer.
            communicationErrors = new Dictionary<ushort, CommunicationError>();
            communicationErrors.Add(0, new CommunicationError(0, "B_ST_NOK", "Function not successful"));
            communicationErrors.Add(1, new CommunicationError(1, "B_ST_OK", "No error occured during processing of the function"));
            communicationErrors.Add(2, new CommunicationError(2, "B_ST_ERROR", "General error"));
            communicationErrors.Add(3, new CommunicationError(3, "B_ST_ERROR_INIT", "Error occured during initialisation"));
            communicationErrors.Add(4, new CommunicationError(4, "B_ST_ERROR_VAL_INCOMPLETE", "The parameters should be saved, although not all parameters are validated."));
            communicationErrors.Add(5, new CommunicationError(5, "B_ST_ERROR_OBJ_NOT_EXIST", "The communication object does not exist."));
            communicationErrors.Add(6, new CommunicationError(6, "B_ST_ERROR_OW_OUT_LOW", "Data value is too small -> not written"));
            communicationErrors.Add(7, new CommunicationError(7, "B_ST_ERROR_OW_OUT_UPP", "Data value is too big -> not written"));
            communicationErrors.Add(8, new CommunicationError(8, "B_ST_ERROR_OW_OUT_RNG", "Data value (bit constant value) is not permitted"));
            communicationErrors.Add(9, new CommunicationError(9, "B_ST_ERROR_OW_CUR_NOT_ALLOWED", "Data value is currently not allowed. (for example, no open session)"));
            communicationErrors.Add(10, new CommunicationError(10, "B_ST_ERROR_OW_NOT_ALLOWED", "The object must not be write access."));
            communicationErrors.Add(11, new CommunicationError(11, "B_ST_ERROR_OR_NOT_ALLOWED", "The object must not be read."));
            communicationErrors.Add(12, new CommunicationError(12, "B_ST_ERROR_SON_FUNC_NOT_EXIST", "Error getting 'pget \",\" pset \",\" pmin \"or\" pmax \"function."));
            communicationErrors.Add(13, new CommunicationError(13, "B_ST_ERROR_FLASH", "Read or write error in the flash"));
            communicationErrors.Add(14, new CommunicationError(14, "B_ST_ERROR_QUEUE_NOT_FREE", "The processing queue is full of KO requests. The request can not be edited."));
            communicationErrors.Add(15, new CommunicationError(15, "B_ST_ERROR_VAL_CODE", "The code passed to the validation is incorrect."));
            communicationErrors.Add(16, new CommunicationError(16, "B_ST_ERROR_FLASH_CHECKSUM", "Error in the parameter checksum"));
            communicationErrors.Add(17, new CommunicationError(17, "B_ST_ERROR_UNKNOWN_CMD", "An unknown command was entered in the processing queue."));
            communicationErrors.Add(18, new CommunicationError(18, "B_ST_ERROR_OBJ_VALIDATE", "The communication object could not be validated."));
            communicationErrors.Add(19, new CommunicationError(19, "B_ST_ERROR_OBJ_NO_LIMITS", "The communication object has no limits"));
            communicationErrors.Add(20, new CommunicationError(20, "B_ST_ERROR_NO_ENCODER", "There was no encoder parameterized."));
            communicationErrors.Add(21, new CommunicationError(21, "B_ST_ERROR_PLAUSIBILITY", "In the validation was an invalid parameter found."));
            communicationErrors.Add(22, new CommunicationError(22, "B_ST_ERROR_WRONG_PASSWORD", "Wrong password: The session could not be opened."));
            communicationErrors.Add(23, new CommunicationError(23, "B_ST_ERROR_SESSION_ALREADY_OPEN", "It was a second time tried to open one session."));
            communicationErrors.Add(101, new CommunicationError(101, "B_ST_COMMH_NO_ACCESS", "The communication handler had to deal with any inquiry."));
            communicationErrors.Add(102, new CommunicationError(102, "B_ST_COMMH_BUSY", "The evaluation of the transmission data is not yet finished."));
            communicationErrors.Add(103, new CommunicationError(103, "B_ST_COMMH_RESP_COMPLETE", "The evaluation of the transmission data is completed. The finished answer is available."));
            communicationErrors.Add(104, new CommunicationError(104, "B_ST_COMMH_OBJ_DIRTY", "The state of the communication object is \"dirty\" (not validated)."));
        }


        /// <summary>
        /// Each registered code returns its one shared instance; for example, 22 yields
        /// B_ST_ERROR_WRONG_PASSWORD. An unknown code such as 50 returns a new object with Id 50
        /// and a null Description, so callers that display the text must handle null.
        /// </summary>
        internal static CommunicationError GetCommunicationError(ushort errorId)
        {
            if (communicationErrors.ContainsKey(errorId))
            {
                return communicationErrors[errorId];
            }

            return new CommunicationError(errorId, "UNKNOWN_ERROR_SAFETYMODULE", null);
        }


        /// <summary>
        /// The ushort id is widened into a uint field, so Id has the same type that
        /// BaseCommunicationError uses.
        /// </summary>
        private CommunicationError(ushort id, string name, string description)
        {
            this.id = id;
            this.name = name;
            this.description = description;
        }


        public string Name => this.name;

        public uint Id => this.id;

        public string Description => this.description;


        /// <summary>
        /// The readonly fields are set only in the private constructor, so the shared dictionary
        /// entries cannot be altered after the type initializer runs.
        /// </summary>
        private readonly string name;
        private readonly uint id;
        private readonly string description;
    }
}
