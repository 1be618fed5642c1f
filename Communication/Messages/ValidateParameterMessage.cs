using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// This message is used to validate a value before writing it to the CPU
    /// with a a write message.
    /// </summary>
    internal sealed class ValidateParameterMessage : ParameterMessage
    {
        #region [Private members]

        /// <summary>
        /// This expression recognizes the data private of the message.
        /// </summary>
        private static readonly Regex dataRegex =
            new Regex(@"^(?<CommunicationObjectId>[0-9a-fA-F]{4}):OK$",
                      RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        #endregion

        #region [Public members]

        /// <summary>
        /// Creates a new message with the predefined <i>Command</i>.
        /// </summary>
        /// <param name="uniqueId">The unique id of the message.</param>
        public ValidateParameterMessage(UInt16 uniqueId)
            : base(uniqueId)
        {
        }

        /// <summary>
        /// The new value without the communication object id to send to CPU.
        /// </summary>
        public string Value { get; set; }

        #endregion

        #region [Message overrides]

        protected override String CreateRequestData()
        {
            // The request is "id:value". Value is sent without any check, and the device judges
            // whether it is valid.
            return string.Format(CultureInfo.InvariantCulture,
                                 "{0}:{1}",
                                 CommunicationObject.Identifier,
                                 Value);
        }

        protected override void ParseResponseData(String messageData)
        {
            // Check the data
            Match dataMatch = dataRegex.Match(messageData);
            // The only accepted answer is the identifier followed by ":OK". Any other text,
            // including a rejection, ends up in the format exception.
            if (dataMatch.Success)
            {
                string foundCommunicationObjectId = dataMatch.Groups["CommunicationObjectId"].Value;
                // The answer must name the same object that was validated. A reply that belongs to
                // another request is rejected. The comparison is case-sensitive.
                if (foundCommunicationObjectId != CommunicationObject.Identifier)
                {
                    throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture,
                                                                   "The communication object id {0} in the answer is not the expected id {1}.",
                                                                   foundCommunicationObjectId,
                                                                   CommunicationObject.Identifier));
                }
            }
            else
            {
                throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture,
                                                               "The data part {0} of the message is invalid for the command {1}.",
                                                               messageData,
                                                               Command));
            }
        }

        #endregion

        #region [Message implementation]

        public override string Command
        {
            get { return "OV"; }
        }

        public override CommandType CommandType
        {
            get { return CommandType.ValidateParameter; }
        }

        public override int MaximumProcessingTime
        {
            get
            {
                // This uses the same fixed limit as read and write, because validating needs no
                // long processing on the safety CPU.
                return StandardMaximumProcessingTime;
            }
        }

        #endregion
    }
}
