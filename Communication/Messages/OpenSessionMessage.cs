using System;
using System.Globalization;
using System.Text;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// This message is used to open a session with a safety CPU.
    /// </summary>
    internal sealed class OpenSessionMessage : Message
    {
        #region [Public members]

        /// <summary>
        /// Creates a new message with the predefined <i>Command</i>.
        /// </summary>
        /// <param name="uniqueId">The unique id of the message.</param>
        public OpenSessionMessage(UInt16 uniqueId)
            : base(uniqueId)
        {
        }

        /// <summary>
        /// The user part of the password.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// The stored password.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Creates the request data part from the classes public members.
        /// </summary>
        /// <returns>Returns the request data part as a string.</returns>
        protected override String CreateRequestData()
        {
            var stringBuilder = new StringBuilder();
            // The password is padded with spaces or cut so that it is exactly eight characters
            // long. For example, "abc" becomes "abc     ".
            var pw = Password.PadRight(8).Substring(0, 8);
            // The user name is padded or cut in the same way, because the device expects a fixed
            // eight-character field.
            var user = User.PadRight(8).Substring(0, 8);

            // Each password character is sent as two hex digits, so the field is always 16
            // characters. For example, 'a' becomes "61". Characters above 0xFF lose their high
            // byte when cast to Byte.
            for (int index = 0; index < pw.Length; index++)
            {
                stringBuilder.AppendFormat(CultureInfo.InvariantCulture, "{0:X02}", (Byte)pw[index]);
            }

            // The user name is sent as plain text and only the password is hex-encoded, giving the
            // form "user    :6162632020202020".
            return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", user, stringBuilder);
        }

        /// <summary>
        /// Extracts the necessary informations from the response data part.
        /// </summary>
        /// <param name="messageData">The response data part of the message.</param>
        protected override void ParseResponseData(String messageData)
        {
            // We accept only 'OK' here
            if (messageData != "OK")
            {
                // Any reply other than exactly "OK" counts as a failed login and raises an
                // exception.
                throw new MessageFormatException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Unexpected answer {0} for OpenSession-message.",
                                  messageData));
            }
        }

        #endregion

        #region [Message implementation]

        /// <summary>
        /// This is the protocol command for this message type.
        /// The used command is <i>SO</i>.
        /// </summary>
        public override string Command
        {
            get { return "SO"; }
        }

        /// <summary>
        /// This is the command type assigned to this message type.
        /// </summary>
        public override CommandType CommandType
        {
            get { return CommandType.OpenSession; }
        }

        /// <summary>
        /// This is the maximum process time allowed for this message.
        /// </summary>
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
