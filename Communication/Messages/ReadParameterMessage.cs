using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// This message is used to read the value of a specific communication object
    /// from a CPU.
    /// </summary>
    internal sealed class ReadParameterMessage : ParameterMessage
    {
        #region [Private members]

        /// <summary>
        /// This expression recognizes the data private of the message.
        /// </summary>
        private static readonly Regex dataRegex =
            new Regex(@"^(?<CommunicationObjectId>[0-9a-fA-F]{4}):(?<Dirty>[01]):(?<Value>[0-9a-fA-F]+)$",
                      RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        #endregion

        #region [Public members]

        /// <summary>
        /// Creates a new message with the predefined <i>Command</i>.
        /// </summary>
        /// <param name="uniqueId">The unique id of the message.</param>
        public ReadParameterMessage(UInt16 uniqueId)
            : base(uniqueId)
        {
        }

        /// <summary>
        /// This is true when there are modifications of the value not transmitted
        /// to the CPU.
        /// </summary>
        public bool IsDirty { get; private set; }

        /// <summary>
        /// The read value in a string format.
        /// </summary>
        public string Value { get; private set; }

        #endregion

        #region [Message overrides]

        /// <summary>
        /// The device takes only the identifier for a read, so no value is sent.
        /// </summary>
        protected override String CreateRequestData()
        {
            // Only the identifier is needed to read the value
            return CommunicationObject.Identifier;
        }

        protected override void ParseResponseData(String messageData)
        {
            // Check the data
            Match dataMatch = dataRegex.Match(messageData);
            // The reply must have the form "id:dirty:value", for example "1A2B:1:00FF". The dirty
            // flag is a single 0 or 1.
            if (dataMatch.Success)
            {
                string foundCommunicationObjectId = dataMatch.Groups["CommunicationObjectId"].Value;
                // The identifier is compared as text and case matters. A reply in lowercase hex
                // fails against an uppercase identifier even when the number is the same.
                if (foundCommunicationObjectId != CommunicationObject.Identifier)
                {
                    throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture,
                                                                   "The communication object id {0} in the answer is not the expected id {1}.",
                                                                   foundCommunicationObjectId,
                                                                   CommunicationObject.Identifier));
                }
                // Everythings fine, so we convert the data and store them
                IsDirty = Convert.ToBoolean(Convert.ToByte(dataMatch.Groups["Dirty"].Value,
                                                           CultureInfo.InvariantCulture));
                // Value is kept as the raw hex text. Its meaning depends on the communication
                // object.
                Value = dataMatch.Groups["Value"].Value;
            }
            else
            {
                // A reply that does not match is rejected, so Value and IsDirty keep their earlier
                // values.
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
            get { return "OR"; }
        }

        public override CommandType CommandType
        {
            get { return CommandType.ReadParameter; }
        }

        public override int MaximumProcessingTime
        {
            get
            {
                return StandardMaximumProcessingTime;
            }
        }

        #endregion
    }
}
