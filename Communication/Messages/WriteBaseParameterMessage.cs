/*
 * Builds an OW write request for a component object and interprets the device's reply.
 * CreateRequest formats the command from ComponentNumber, ObjectNumber and Value, so these must be
 * set first. ParseResponse then accepts "OK!" as success, or an OW error carrying eight hex
 * digits, which it resolves through BaseCommunicationError and records in ContainsError and Error.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace SafetyTool.Communication.Messages
{
    internal sealed class WriteBaseParameterMessage : IMessage
    {
        private static readonly Regex errorRegex = new Regex("^OW:(?<ErrorId>[0-9a-fA-F]{8})$", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);


        public ushort ComponentNumber { get; set; }

        public ushort ObjectNumber { get; set; }

        public string Value { get; set; }

        public string Command => "OW";

        public CommandType CommandType
        {
            get { throw new NotSupportedException(); }
        }

        public int MaximumProcessingTime => 0;

        public ICommunicationError Error { get; private set; }

        public bool ContainsError { get; private set; }


        /// <summary>
        /// packageCounter is not used. The component is written in decimal and the object as four
        /// uppercase hex digits, so component 3, object 300 and value "10" give "OW:3:012C:10".
        /// </summary>
        public string CreateRequest(byte packageCounter)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2:X4}:{3}", this.Command, this.ComponentNumber, this.ObjectNumber, this.Value);
        }

        public void ParseResponse(string message)
        {
            if (string.IsNullOrEmpty(message))
            {
                throw new MessageFormatException("The received message was empty.");
            }

            if (message != "OK!")
            {
                Match match = errorRegex.Match(message);
                if (match.Success)
                {
                    this.ContainsError = true;
                    // For example, "OW:00050000" parses to 0x50000, which resolves to
                    // ERROR_WRITE_PERMITTED.
                    uint errorId = Convert.ToUInt32(match.Groups["ErrorId"].Value, 16);
                    this.Error = BaseCommunicationError.GetCommunicationError(errorId);
                    return;
                }

                throw new MessageFormatException(string.Format(CultureInfo.CurrentCulture, @"The format of the received message '{0} is invalid.", message));
            }
        }
    }
}
