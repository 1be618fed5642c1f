namespace SafetyTool.Communication.Messages
{
    /// <summary>
    /// Basic message.
    /// </summary>
    internal interface IMessage
    {
        /// <summary>
        /// Command string.
        /// </summary>
        string Command { get; }

        /// <summary>
        /// Message type.
        /// </summary>
        CommandType CommandType { get; }

        /// <summary>
        /// Communication error.
        /// </summary>
        ICommunicationError Error { get; }

        /// <summary>
        /// True, if an error occurred.
        /// </summary>
        bool ContainsError { get; }

        /// <summary>
        /// Maximum time needed for processing.
        /// </summary>
        int MaximumProcessingTime { get; }

        /// <summary>
        /// Creates a request for the given command.
        /// </summary>
        /// <param name="packageCounter">Package counter.</param>
        /// <returns>Created request.</returns>
        string CreateRequest(byte packageCounter);

        /// <summary>
        /// Parses a response message for the given command.
        /// </summary>
        /// <param name="message">Response message to parse.</param>
        void ParseResponse(string message);
    }
}
