using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// This message is used to read a base parameter.
    /// </summary>
    internal sealed class ReadBaseParameterMessage : IMessage
    {
        #region [Private members]

        /// <summary>
        /// This expression recognizes the data private of the message.
        /// </summary>
        private static readonly Regex dataRegex =
            new Regex(@"^(?<ObjectNumber>[0-9a-fA-F]{4}):(?<Value>[0-9a-fA-F]+)$",
                      RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// This expression recognizes the error answer for the message.
        /// </summary>
        private static readonly Regex errorRegex =
            new Regex(@"^OR:(?<ErrorId>[0-9a-fA-F]{8})$",
                      RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        #endregion

        #region [Public members]

        /// <summary>
        /// The number of the component that is the target of the message.
        /// </summary>
        public ushort ComponentNumber { get; set; }

        /// <summary>
        /// The number of the basic object that is the target of the message.
        /// </summary>
        public ushort ObjectNumber { get; set; }

        /// <summary>
        /// The value of the basic object.
        /// </summary>
        public string Value { get; private set; }

        #endregion

        #region [IMessage implementation]

        public string Command
        {
            get { return "OR"; }
        }

        public CommandType CommandType
        {
            // This is not supported
            get { throw new NotSupportedException(); }
        }

        public int MaximumProcessingTime
        {
            // This message is excluded from the processing time control because
            // its needed to wait for the safety CPU which can take a long time.
            get { return 0; }
        }

        public ICommunicationError Error { get; private set; }

        public bool ContainsError { get; private set; }

        /// <summary>
        /// The package counter is not used, because this message builds the whole request itself
        /// instead of deriving from Message.
        /// </summary>
        public string CreateRequest(byte packageCounter)
        {
            // ComponentNumber is written in decimal while ObjectNumber is written as four
            // uppercase hex digits, so component 12 and object 0x1A gives "OR:12:001A".
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2:X4}",
                                 Command, ComponentNumber, ObjectNumber);
        }

        public void ParseResponse(string message)
        {
            // Check the message
            if (string.IsNullOrEmpty(message))
            {
                // A null or empty reply is rejected before either regex runs.
                throw new MessageFormatException("The received message was empty.");
            }

            // Try to get the data out of the message
            Match dataMatch = dataRegex.Match(message);
            // The data form is tried first. A reply only matches it if it starts with four hex
            // digits and a colon, so an "OR:" error reply never matches it.
            if (dataMatch.Success)
            {
                // Value is kept as the raw hex text and is left null when the reply is an error.
                Value = dataMatch.Groups["Value"].Value;
                return;
            }

            // Try the error message
            Match errorMatch = errorRegex.Match(message);
            if (errorMatch.Success)
            {
                // An error reply does not throw. Callers must check ContainsError, because Value
                // stays unset in that case.
                ContainsError = true;
                // The error id is always eight hex digits, so it fits in a uint without overflow.
                var errorId = uint.Parse(errorMatch.Groups["ErrorId"].Value,
                                         NumberStyles.HexNumber,
                                         CultureInfo.InvariantCulture);
                Error = BaseCommunicationError.GetCommunicationError(errorId);
                return;
            }

            // Should never happen, but ...
            throw new MessageFormatException(string.Format(CultureInfo.CurrentCulture,
                                                           "The format of the received message '{0} is invalid.",
                                                           message));
        }

        #endregion
    }
}
