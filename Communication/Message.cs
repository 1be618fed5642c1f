namespace SafetyTool.Communication
{
    using log4net;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Text;
    using System.Text.RegularExpressions;
    using SafetyTool.Communication.Messages;

    /// <summary>
    /// Represents a message that is used to communicate with a safety module.
    /// </summary>
    [DebuggerDisplay("Command:{" + nameof(Command) + "} ContainsError:{" + nameof(ContainsError) + "}")]
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "Member is disposed in internal dispose method.")]
    internal abstract class Message : IMessage
    {
        /// <summary>
        /// The standard maximum processing time.
        /// </summary>
        public const int StandardMaximumProcessingTime = 250;

        /// <summary>
        /// The special maximum processing time.
        /// </summary>
        public const int SpecialMaximumProcessingTime = 2700;

        /// <summary>
        /// The error message.
        /// </summary>
        private const string ErrorMessage = "ERROR!";

        /// <summary>
        /// The timeout message.
        /// </summary>
        private const string TimeoutMessage = "TIMEOUT!";

        /// <summary>
        /// The format error message.
        /// </summary>
        private const string FormatErrorMessage = "FORMATERROR!";

        /// <summary>
        /// The CRC error message.
        /// </summary>
        private const string CrcErrorMessage = "CRC-ERROR!";

        /// <summary>
        /// The wrong unique identifier error message.
        /// </summary>
        private const string WrongUniqueIdErrorMessage = "FALSE-ID";

        /// <summary>
        /// The regular expression for error messages.
        /// </summary>
        private static readonly Regex errorRegex = new Regex("^E(?<ErrorId>[0-9a-fA-F]{4})$", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

        /// <summary>
        /// The CRC calculator.
        /// </summary>
        private readonly RequestCrcCalculator requestCrcCalculator;

        /// <summary>
        /// The response CRC checker.
        /// </summary>
        private readonly ResponseCrcChecker responseCrcChecker;

        /// <summary>
        /// The unique identifier.
        /// </summary>
        private ushort uniqueId;

        /// <summary>
        /// The package counter.
        /// </summary>
        private byte packageCounter;

        /// <summary>
        /// The error.
        /// </summary>
        private ICommunicationError error;

        /// <summary>
        /// A value indicating whether the message contains a communication error.
        /// </summary>
        private bool containsError;

        /// <summary>
        /// Initializes a new instance of the <see cref="Message"/> class.
        /// </summary>
        /// <param name="uniqueId">The unique identifier of the safety module.</param>
        protected Message(ushort uniqueId)
        {
            // Each message owns its own calculator and checker, so messages do not share CRC
            // state.
            this.requestCrcCalculator = new RequestCrcCalculator();
            this.responseCrcChecker = new ResponseCrcChecker();
            this.UniqueId = uniqueId;
        }

        /// <inheritdoc />
        public abstract string Command { get; }

        /// <inheritdoc />
        public abstract CommandType CommandType { get; }

        /// <inheritdoc />
        public abstract int MaximumProcessingTime { get; }

        /// <summary>
        /// Gets the unique identifier.
        /// </summary>
        protected ushort UniqueId
        {
            get
            {
                return this.uniqueId;
            }

            private set
            {
                this.uniqueId = value;
            }
        }

        /// <summary>
        /// Gets the package counter.
        /// </summary>
        protected byte PackageCounter
        {
            get
            {
                return this.packageCounter;
            }

            private set
            {
                this.packageCounter = value;
            }
        }

        /// <summary>
        /// Gets the error.
        /// </summary>
        public ICommunicationError Error
        {
            get
            {
                return this.error;
            }

            protected set
            {
                this.error = value;
            }
        }
 
        /// <summary>
        /// Gets a value indicating whether the message contains a communication error.
        /// </summary>
        /// <value>A value indicating whether the message contains a communication error.</value>
        public bool ContainsError
        {
            get
            {
                return this.containsError;
            }

            protected set
            {
                this.containsError = value;
            }
        }

        /// <summary>
        /// Creates the request data.
        /// </summary>
        /// <returns>The request data.</returns>
        protected abstract string CreateRequestData();

        /// <summary>
        /// Parses the response data.
        /// </summary>
        /// <param name="messageData">The message data.</param>
        /// <exception cref="MessageFormatException">The data part is either invalid or unexpected for this type of message.</exception>
        protected abstract void ParseResponseData(string messageData);

        /// <inheritdoc />
        public string CreateRequest(byte packageCounter)
        {
            // The counter is kept so that ParseResponse can reject a reply whose counter does not
            // match this request.
            this.PackageCounter = packageCounter;

            var builder = new StringBuilder();

            // command part of the request message
            builder.Append(this.Command);

            string requestData = this.CreateRequestData();

            // A null or empty data part leaves out the data field and its colon, giving
            // "CMD:ID:PC:" instead of "CMD:DATA:ID:PC:".
            if (false == string.IsNullOrEmpty(requestData))
            {
                // data part of the message
                builder.AppendFormat(":{0}", requestData);
            }

            // unique id, packet counter, actual request has a trailing : but no crc part
            builder.AppendFormat(":{0:X4}:{1:X2}:", this.UniqueId, this.PackageCounter);

            // The CRC covers everything up to and including the trailing colon but not the leading
            // "#", which is added only after the CRC is appended.
            var crc = this.requestCrcCalculator.CalculateCrc(builder.ToString());

            // The CRC is written as four upper-case hex digits; for example, command "VR", id
            // 0x0012 and counter 0x05 give "#VR:0012:05:" followed by those four digits.
            builder.AppendFormat("{0:X4}", crc);

            return "#" + builder;
        }

        /// <inheritdoc />
        public void ParseResponse(string message)
        {
            // Null and empty input are rejected before any parsing, so the tokenizer never sees
            // them.
            if (string.IsNullOrEmpty(message))
            {
                throw new MessageFormatException("The received message was empty.");
            }

            // Fixed device replies such as "CRC-ERROR!" carry no frame fields, so they must be
            // recognized before the tokenizer and CRC check run.
            this.ParseResponseForSpecialErrorMessages(message);

            var responseMessage = new MessageTokenizer(message);

            // The CRC is checked before the other fields are compared, so a corrupted frame
            // reports a checksum error and not a mismatched id or counter.
            if (false == this.responseCrcChecker.CheckCrc(responseMessage.Response, responseMessage.Checksum))
            {
                throw new ChecksumException(string.Format(CultureInfo.CurrentCulture, "The checksum of the message '{0}' is wrong.", message));
            }

            if (responseMessage.UniqueId != this.UniqueId)
            {
                throw new MessageFormatException(string.Format(CultureInfo.CurrentCulture, "The uniqueid 0x{0:X4} of the received message '{1}' is not expected. The uniqueid of the transmitted message was 0x{2:X4}.", responseMessage.UniqueId, message, this.UniqueId));
            }

            // A counter mismatch gets its own exception type, so callers can handle it apart from
            // other format errors.
            if (responseMessage.PackageCounter != this.PackageCounter)
            {
                throw new WrongPackageCounterException(string.Format(CultureInfo.CurrentCulture, "The package counter 0x{0:X2} of the received message '{1}' is not expected. The package counter of the transmitted message  was 0x{2:X2}.", responseMessage.PackageCounter, message, this.PackageCounter));
            }

            if (responseMessage.Command != this.Command)
            {
                throw new MessageFormatException(string.Format(CultureInfo.CurrentCulture, "The command {0} of the received message '{1}' is not expected. The command of the transmitted message was {2}.", responseMessage.Command, message, this.Command));
            }

            // This runs only after checksum, unique id, package counter and command have all
            // matched.
            this.CheckResponseData(responseMessage.DataArea);
        }

        /// <summary>
        /// Gets a value indicating whether the message data contains an error.
        /// </summary>
        /// <param name="messageData">The message data.</param>
        /// <returns>A value indicating whether the message data contains an error.</returns>
        protected virtual bool HasError(string messageData)
        {
            // An error reply is exactly "E" followed by four hex digits; for example "E0012"
            // matches, but "E12" and "E00123" do not.
            return errorRegex.IsMatch(messageData);
        }

        /// <summary>
        /// Extracts the error identifier out of the specified message data.
        /// </summary>
        /// <param name="messageData">The message data.</param>
        /// <returns>
        /// The error identifier.
        /// </returns>
        protected virtual ushort ExtractErrorId(string messageData)
        {
            // This is only called after HasError returned true, so the match has succeeded and the
            // group holds four hex digits.
            var match = errorRegex.Match(messageData);

            // Four hex digits always fit into a ushort; for example "E00FF" gives 255.
            return ushort.Parse(match.Groups["ErrorId"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Parses the message for special error messages of the communication.
        /// </summary>
        /// <param name="message">A message to the communication.</param>
        /// <exception cref="WrongUniqueIdException"> the communcation has not found the unique Id. </exception>
        /// <exception cref="MessageFormatException"> The message has incorrect format. </exception>
        /// <exception cref="ChecksumException"> Checksum is wrong. </exception>
        /// <exception cref="DeviceErrorException"> Communication error. </exception>
        /// <exception cref="FatalTimeoutException"> Internal timout occured in the communication. </exception>
        private void ParseResponseForSpecialErrorMessages(string message)
        {
            // Each special reply must match the whole message exactly; a frame that only contains
            // one of these texts goes on to normal parsing.
            if (message == WrongUniqueIdErrorMessage)
            {
                throw new WrongUniqueIdException(string.Format("The transmitted uniqueid {0} is invalid!", this.UniqueId));
            }

            if (message == FormatErrorMessage)
            {
                throw new MessageFormatException("Device received a message with an illegal format.");
            }

            if (message == CrcErrorMessage)
            {
                throw new ChecksumException("Device received a message with an wrong checksum.");
            }

            if (message == ErrorMessage)
            {
                throw new DeviceErrorException("Device was unable to receive the message correctly.");
            }

            if (message == TimeoutMessage)
            {
                throw new FatalTimeoutException("Internal timeout occured in the device.");
            }
        }

        /// <summary>
        /// Checks the response data.
        /// </summary>
        /// <param name="data">The data.</param>
        private void CheckResponseData(string data)
        {
            // first check if the response contains a communication error
            this.ContainsError = this.HasError(data);

            // When the data is an error code, ParseResponseData is skipped, so the derived
            // message's fields keep their previous values.
            if (this.ContainsError)
            {
                var errorId = this.ExtractErrorId(data);
                // The error is looked up from its id; ContainsError is set before this, so it
                // stays true even if the lookup throws.
                this.Error = CommunicationError.GetCommunicationError(errorId);
            }
            else
            {
                this.ParseResponseData(data);
            }
        }
    }
}
