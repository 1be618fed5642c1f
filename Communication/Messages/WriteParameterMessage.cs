using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// This message is used to write the value of a specific communication object
    /// from a CPU.
    /// </summary>
    internal sealed class WriteParameterMessage : ParameterMessage
    {
        #region [Private members]

        /// <summary>
        /// This expression recognizes the data private of the message.
        /// </summary>
        private static readonly Regex dataRegex =
            new Regex(@"^(?<CommunicationObjectId>[0-9a-fA-F]{4}):(?<Value>[0-9a-fA-F]+)$",
                      RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// The default is 250 ms, like the other parameter messages. It can be raised per instance
        /// for large data.
        /// </summary>
        private int maximumProcessingTime = StandardMaximumProcessingTime;

        #endregion

        #region [Public members]

        /// <summary>
        /// Creates a new message with the predefined <i>Command</i>.
        /// </summary>
        /// <param name="uniqueId">The unique id of the message.</param>
        public WriteParameterMessage(UInt16 uniqueId)
            : base(uniqueId)
        {
        }

        /// <summary>
        /// The value to write to the CPU.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Use this method if the maximum processing time has to be changed. This is 
        /// needed for files with lots of data.
        /// </summary>
        /// <param name="newMaximumProcessingTime">The new maximum processing time value in milliseconds.</param>
        public void OverwriteStandardMaximumProcessingTime(int newMaximumProcessingTime)
        {
            // The value is not checked. It is returned unchanged by MaximumProcessingTime.
            maximumProcessingTime = newMaximumProcessingTime;
        }

        #endregion

        #region [Message overrides]

        protected override String CreateRequestData()
        {
            // The request is "id:value". For a successful write the device echoes the same pair
            // back.
            return string.Format(CultureInfo.InvariantCulture,
                                 "{0}:{1}",
                                 CommunicationObject.Identifier,
                                 Value);
        }

        protected override void ParseResponseData(String messageData)
        {
            // Check the data
            Match dataMatch = dataRegex.Match(messageData);
            if (dataMatch.Success)
            {
                string foundCommunicationObjectId = dataMatch.Groups["CommunicationObjectId"].Value;
                if (foundCommunicationObjectId != CommunicationObject.Identifier)
                {
                    throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture,
                                                                   "The communication object id {0} in the answer is not the expected id {1}.",
                                                                   foundCommunicationObjectId,
                                                                   CommunicationObject.Identifier));
                }
                // Comparing the echo confirms that the device stored exactly what was sent, not
                // just that it accepted the command.
                string foundValue = dataMatch.Groups["Value"].Value;
                // The echoed value must equal the sent text exactly, including case. So a value
                // sent in lowercase hex fails if the device echoes it in uppercase.
                if (foundValue != Value)
                {
                    throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture,
                                                                   "The value {0} in the answer is not the expected value {1}.",
                                                                   foundValue,
                                                                   Value));
                }
            }
            else
            {
                // A reply without a hex value, such as an error text, fails the regex and ends up
                // here.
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
            get { return "OW"; }
        }

        public override CommandType CommandType
        {
            get { return CommandType.WriteParameter; }
        }

        public override int MaximumProcessingTime
        {
            get
            {
                return maximumProcessingTime;
            }
        }

        #endregion
    }
}
