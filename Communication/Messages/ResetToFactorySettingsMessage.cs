using System;
using System.Globalization;

namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// This message is used to reset the CPU completely to its factory settings.
    /// </summary>
    internal sealed class ResetToFactorySettingsMessage : Message
    {
        #region [Public members]

        /// <summary>
        /// Creates a new message with the predefined <i>Command</i>.
        /// </summary>
        /// <param name="uniqueId">The unique id of the message.</param>
        public ResetToFactorySettingsMessage(UInt16 uniqueId)
            : base(uniqueId)
        {
        }

        /// <summary>
        /// The user part of the password.
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// Creates the request data part from the classes public members.
        /// </summary>
        /// <returns>Returns the request data part as a string.</returns>
        protected override String CreateRequestData()
        {
            // The user name is padded or cut to exactly eight characters, the same as the user
            // field of the open-session request. It throws if User is null.
            return User.PadRight(8).Substring(0, 8);
        }

        /// <summary>
        /// Extracts the necessary informations from the response data part.
        /// </summary>
        /// <param name="messageData">The response data part of the message.</param>
        protected override void ParseResponseData(String messageData)
        {
            // We accept onyl 'OK' here
            if (messageData != "OK")
            {
                // Anything other than "OK" means the reset was not confirmed.
                throw new MessageFormatException(
                    string.Format(CultureInfo.InvariantCulture,
                                  "Unexpected answer {0} for ResetToFactorySettings-message.",
                                  messageData));
            }
        }

        #endregion

        #region [Message implementation]

        /// <summary>
        /// This is the protocol command for this message type.
        /// The used command is <i>PR</i>.
        /// </summary>
        public override string Command
        {
            get { return "PR"; }
        }

        /// <summary>
        /// This is the command type assigned to this message type.
        /// </summary>
        public override CommandType CommandType
        {
            get { return CommandType.ResetToFactorySettings; }
        }

        /// <summary>
        /// This is the maximum process time allowed for this message.
        /// </summary>
        public override int MaximumProcessingTime
        {
            get
            {
                // A reset can take longer than the usual 250 ms, so this uses the special limit
                // from the base class.
                return SpecialMaximumProcessingTime;
            }
        }

        #endregion
    }
}
