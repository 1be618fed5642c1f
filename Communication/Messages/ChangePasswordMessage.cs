using System.Text;
using System.Globalization;


namespace SafetyTool.Communication.Messages
{
	/// <summary>Changes the password.</summary>
	/// <remarks>NOTE: This message does not result in a timeout, when sent to the programming unit. The unit 
	/// immediately echoes the message, pauses for 2 seconds, and then resets.</remarks>
	internal sealed class ChangePasswordMessage : Message
	{

		public ChangePasswordMessage(ushort uniqueId) : base(uniqueId)
		{
		}

		public override string Command
		{
			get { return "PC"; }
		}

		public override CommandType CommandType
		{
			get { return CommandType.ChangePassword; }
		}

		public override int MaximumProcessingTime
		{
			get { return SpecialMaximumProcessingTime; }
		}

		string user;
		public string User
		{
			get { return user; }
			set { user = value; }
		}

		string password;
		public string Password
		{
			get { return password; }
			set { password = value; }
		}

		protected override string CreateRequestData()
		{
			StringBuilder newPasswordParameter = new StringBuilder();
			// Password and user are cut or space-padded to exactly 8 characters; a null value
			// throws here.
			string pw = Password.PadRight(8).Substring(0, 8);
			string us = User.PadRight(8).Substring(0, 8);
			for (int i = 0; i < pw.Length; i++)
				newPasswordParameter.AppendFormat(CultureInfo.InvariantCulture, "{0:X02}", (byte)pw[i]);
			// The user name goes out as plain text; only the password is hex-encoded.
			return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", us, newPasswordParameter);
		}

		protected override void ParseResponseData(string messageData)
		{
			// Only the exact, case-sensitive reply OK counts as confirmation.
			if (messageData != "OK")
				throw new MessageFormatException(string.Format(CultureInfo.InvariantCulture,
					"Unexpected answer {0} for ChangePassword-message.", messageData));
		}

	}

}
