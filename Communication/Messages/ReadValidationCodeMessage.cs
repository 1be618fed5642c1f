namespace SafetyTool.Communication.Messages
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Represents a read validation code message that is used to communicate with a safety module.
    /// </summary>
    [DebuggerDisplay("Command:{" + nameof(Command) + "} Data:{" + nameof(ValidationCode) + "} ContainsError:{" + nameof(ContainsError) + "}")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Member is disposed in internal dispose method.")]
    internal sealed class ReadValidationCodeMessage : Message
    {
        /// <summary>
        /// The regular expression for the message data.
        /// </summary>
        private static readonly Regex dataRegex = new Regex("^(?<ValidationCode>[0-9a-fA-F]{8})$", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadValidationCodeMessage"/> class.
        /// </summary>
        /// <param name="uniqueId">The unique identifier of the safety module.</param>
        public ReadValidationCodeMessage(ushort uniqueId)
            : base(uniqueId)
        {
        }

        /// <inheritdoc />
        public override string Command => "VR";

        /// <inheritdoc />
        public override CommandType CommandType => CommandType.ReadValidationCode;

        /// <inheritdoc />
        public override int MaximumProcessingTime => Message.SpecialMaximumProcessingTime;

        /// <summary>
        /// Gets the validation code.
        /// </summary>
        public uint ValidationCode { get; private set; }

        /// <inheritdoc />
        protected override string CreateRequestData()
        {
            // Returning null makes CreateRequest skip the data part entirely, so the request
            // carries only the command, unique id, package counter and CRC.
            return null;
        }

        /// <inheritdoc />
        protected override void ParseResponseData(string messageData)
        {
            // The pattern is anchored at both ends, so the data must be exactly eight hex digits
            // with nothing before or after, in either letter case.
            var match = dataRegex.Match(messageData);

            if (match.Success)
            {
                // Eight hex digits always fit into a uint, so this parse cannot overflow; for
                // example "0000ABCD" gives 43981.
                this.ValidationCode = uint.Parse(match.Groups["ValidationCode"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            else
            {
                // Anything that is not an error code and not eight hex digits, including an empty
                // data part, ends up here.
                throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture, "The data part {0} of the message is invalid for the command {1}.", messageData, this.Command));
            }
        }
    }
}
