using System.Globalization;
using System.Text.RegularExpressions;
using SafetyTool.CommunicationObjects;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// Message base class for messages concerning parameter access (read, write, etc.).
    /// </summary>
    internal abstract class ParameterMessage : Message
    {
        /// <summary>
        /// Construct the object.
        /// </summary>
        /// <param name="uniqueId">Unique id.</param>
        protected ParameterMessage(ushort uniqueId)
            : base(uniqueId)
        {
        }

        /// <summary>
        /// Communication object the message belongs to.
        /// </summary>
        public ICommunicationObject CommunicationObject { protected get; set; }

        /// <completionlist cref="ParameterMessage"/>
        protected override bool HasError(string messageData)
        {
            // An error answer is exactly four hex digits, ":E" and four more hex digits, such as
            // "01A3:E0042".
            return errorRegex.IsMatch(messageData);
        }

        /// <completionlist cref="ParameterMessage"/>
        protected override ushort ExtractErrorId(string messageData)
        {
            var match = errorRegex.Match(messageData);
            var communicationId = match.Groups["CommunicationObjectId"].Value;

            // CommunicationObject must be set before parsing an error, and the echoed id must
            // equal its Identifier exactly, so case differences in hex digits are rejected.
            if (communicationId != CommunicationObject.Identifier)
            {
                throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture, "Wrong communication object id {0} in answer", communicationId));
            }

            // The error code is read as hex, so "E0042" yields 0x42 (66).
            return ushort.Parse(match.Groups["ErrorId"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Regex describing an error message.
        /// </summary>
        private static readonly Regex errorRegex = new Regex(@"^(?<CommunicationObjectId>[0-9a-fA-F]{4}):E(?<ErrorId>[0-9a-fA-F]{4})$", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.Singleline);
    }
}
