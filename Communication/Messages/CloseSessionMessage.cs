using SafetyTool.Communication;

namespace SafetyTool.Communication.Messages
{
  /// <summary>
  /// Message class
  /// </summary>
  internal sealed class CloseSessionMessage : Message
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="T:CloseSessionMessage"/> class.
    /// </summary>
    /// <param name="uniqueId">The unique id.</param>
    public CloseSessionMessage( ushort uniqueId ) : base( uniqueId )
    {
    }

    /// <summary>
    /// Gets the command.
    /// </summary>
    /// <value>The command.</value>
    public override string Command
    {
      get
      {
        // This two-letter code becomes the Command part of the request and is matched against the
        // Command group of the answer.
        return "SC";
      }
    }

    /// <summary>
    /// Gets the type of the command.
    /// </summary>
    /// <value>The type of the command.</value>
    public override CommandType CommandType
    {
      get
      {
        return CommandType.CloseSession;
      }
    }

    /// <summary>
    /// Gets the maximum processing time in milliseconds.
    /// </summary>
    /// <value>The maximum processing time.</value>
    public override int MaximumProcessingTime
    {
      get
      {
        // This limit is in milliseconds and is passed to the connection as the time allowed for a
        // reply.
        return StandardMaximumProcessingTime;
      }
    }

    /// <summary>
    /// Creates the request data message part.
    /// </summary>
    protected override string CreateRequestData()
    {
      // Returning null means the close request carries no data part; how the base class frames
      // that is decided outside this class.
      return null;
    }

    /// <summary>
    /// Parses the message data.
    /// </summary>
    /// <param name="messageData">The message data.</param>
    /// <exception cref="MessageFormatException">Thrown if the response is not the expected message.</exception>
    protected override void ParseResponseData( string messageData )
    {
      // Only the exact, case-sensitive text "OK" is accepted. Any other data throws
      // MessageFormatException, which the transmitter retries after flushing its input.
      if (messageData != "OK")
      {
        throw new MessageFormatException( string.Format( System.Globalization.CultureInfo.InvariantCulture, "Unexpected answer {0} for CloseSession-message.", messageData ) );
      }
    }
  }
}
