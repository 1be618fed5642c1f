namespace SafetyTool.Communication.Messages
{
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;

    /// <summary>
    /// Represents an execute total validation message that is used to communicate with a safety module.
    /// </summary>
    [DebuggerDisplay("Command:{" + nameof(Command) + "} Data:{" + nameof(ParameterVersion) + "}:{" + nameof(ValidationCode) + "} ContainsError:{" + nameof(ContainsError) + "}")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Member is disposed in internal dispose method.")]
    internal sealed class ExecuteTotalValidationMessage : Message
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExecuteTotalValidationMessage"/> class.
        /// </summary>
        /// <param name="uniqueId">The unique identifier of the safety module.</param>
        public ExecuteTotalValidationMessage(ushort uniqueId)
            : base(uniqueId)
        {
        }

        /// <inheritdoc />
        public override string Command => "VP";

        /// <inheritdoc />
        public override CommandType CommandType => CommandType.ExecuteTotalValidation;

        /// <inheritdoc />
        public override int MaximumProcessingTime => Message.SpecialMaximumProcessingTime;

        /// <summary>
        /// Gets or sets the parameter version.
        /// </summary>
        public uint ParameterVersion { get; set; }

        /// <summary>
        /// Gets or sets the validation code.
        /// </summary>
        public uint ValidationCode { get; set; }

        /// <inheritdoc />
        protected override string CreateRequestData()
        {
            // Both values are written as eight upper-case hex digits with leading zeros,
            // colon-separated; for example version 0x12 and code 0xABCD give "00000012:0000ABCD".
            return string.Format(CultureInfo.InvariantCulture, "{0:X08}:{1:X08}", this.ParameterVersion, this.ValidationCode);
        }

        /// <inheritdoc />
        protected override void ParseResponseData(string messageData)
        {
            // The only accepted reply data is the literal "OK"; any other text that is not an
            // E-code error (those are handled before this method) is treated as a format error.
            if (messageData != "OK")
            {
                throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture, "Unexpected answer {0} for ExecuteTotalValidation-message.", messageData));
            }
        }
    }
}
