using System.Globalization;
using System.Text.RegularExpressions;

using SafetyTool.Communication;

namespace SafetyTool.Communication
{
  /// <summary>
  /// This class tokenizes answers of the device into its parts
  /// </summary>
  internal sealed class MessageTokenizer
  {
    /// <summary>
    /// An answer has the shape "CC:data:IIII:PP:SSSS", for example "SC:OK:1A2B:05:C3D4". The
    /// Response group includes the trailing colon before the checksum, so a checksum is computed
    /// over everything up to and including that colon. The data area allows only word characters
    /// and colons and must not be empty.
    /// </summary>
    private static readonly Regex answerRegex = new Regex("^(?<Response>(?<Command>\\w\\w):(?<Data>[\\w:]+):(?<UniqueId>[0-9a-fA-F]{4}):(?<PackageCounter>[0-9a-fA-F]{2}):)(?<Checksum>[0-9a-fA-F]{4})$", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);

    private readonly Match answerMatch;

    /// <summary>
    /// Initializes a new instance of the <see cref="MessageTokenizer"/> class.
    /// </summary>
    /// <param name="message">The message.</param>
    /// <exception cref="MessageFormatException">Thrown if the message is not well formed.</exception>
    public MessageTokenizer( string message )
    {
      // Any message that does not match the pattern is rejected here, so the property getters can
      // assume every group is present.
      this.answerMatch = answerRegex.Match( message );

      if (!this.answerMatch.Success)
      {
        throw new MessageFormatException( string.Format( CultureInfo.CurrentCulture, "The format of the message '{0}' is invalid.", message ) );
      }
    }

    /// <summary>
    /// Gets the response string (everything except the checksum on the end).
    /// </summary>
    public string Response
    {
      get { return this.answerMatch.Groups["Response"].Value; }
    }

    /// <summary>
    /// Gets the checksum.
    /// </summary>
    public ushort Checksum
    {
      // The four hex digits always fit a ushort, so this parse cannot overflow once the match has
      // succeeded.
      get { return ushort.Parse( this.answerMatch.Groups["Checksum"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture ); }
    }

    /// <summary>
    /// Gets the command.
    /// </summary>
    public string Command
    {
      get { return this.answerMatch.Groups["Command"].Value; }
    }

    /// <summary>
    /// Gets the unique id shared accross all messages.
    /// </summary>
    public ushort UniqueId
    {
      get { return ushort.Parse( this.answerMatch.Groups["UniqueId"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture ); }
    }

    /// <summary>
    /// Gets the package counter.
    /// </summary>
    public ushort PackageCounter
    {
      // Two hex digits are read as a byte, giving 0 to 255, which matches the byte counter the
      // transmitter sends.
      get { return byte.Parse( this.answerMatch.Groups["PackageCounter"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture ); }
    }

    /// <summary>
    /// Gets the data area.
    /// </summary>
    public string DataArea
    {
      get { return this.answerMatch.Groups["Data"].Value; }
    }
  }
}
