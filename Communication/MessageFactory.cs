/*
 * Builds a new message object for a command type and returns it as the message type the caller
 * asks for. CreateMessage picks the message class, and GetCheckedUniqueId decides whether the id
 * may be missing: a missing optional id becomes 0, and a missing mandatory id throws.
 */
using System;
using System.Globalization;
using SafetyTool.Communication.Messages;

namespace SafetyTool.Communication
{
	/// <summary>
	/// Factory for creating messages.
	/// </summary>
	internal sealed class MessageFactory : IMessageFactory
	{
		/// <summary>
		/// T must match the class created for the command type, because the cast through IMessage
		/// throws InvalidCastException otherwise; for example, ReadParameter needs T to be
		/// ReadParameterMessage or a type it derives from or implements.
		/// </summary>
		T IMessageFactory.CreateMessage<T>(CommandType commandType, ushort? uniqueId)
		{
			switch (commandType)
			{
				case CommandType.OpenSession:
					return (T)(IMessage)new OpenSessionMessage(GetCheckedUniqueId(uniqueId, true));

				case CommandType.CloseSession:
					return (T)(IMessage)new CloseSessionMessage(GetCheckedUniqueId(uniqueId, true));

				case CommandType.ReadParameter:
					return (T)(IMessage)new ReadParameterMessage(GetCheckedUniqueId(uniqueId, false));

				case CommandType.WriteParameter:
					return (T)(IMessage)new WriteParameterMessage(GetCheckedUniqueId(uniqueId, true));

				case CommandType.ValidateParameter:
					return (T)(IMessage)new ValidateParameterMessage(GetCheckedUniqueId(uniqueId, true));

				case CommandType.ChangePassword:
					return (T)(IMessage)new ChangePasswordMessage(GetCheckedUniqueId(uniqueId, true));

				case CommandType.ResetToFactorySettings:
					return (T)(IMessage)new ResetToFactorySettingsMessage(GetCheckedUniqueId(uniqueId, false));

				case CommandType.ExecuteCommand:
					return (T)(IMessage)new WriteParameterMessage(GetCheckedUniqueId(uniqueId, false));

				case CommandType.ReadValidationCode:
					return (T)(IMessage)new ReadValidationCodeMessage(GetCheckedUniqueId(uniqueId, false));

				case CommandType.ExecuteTotalValidation:
					return (T)(IMessage)new ExecuteTotalValidationMessage(GetCheckedUniqueId(uniqueId, true));

				default:
					throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Command type {0} not supported", commandType), "commandType");
			}
		}

		private ushort GetCheckedUniqueId(ushort? uniqueId, bool mandatory)
		{
			// For example, OpenSession with a null id throws ArgumentNullException, while
			// ReadParameter with a null id gets a message with id 0.
			if (!uniqueId.HasValue)
			{
				if (mandatory)
				{
					throw new ArgumentNullException("uniqueId");
				}

				return default(ushort);
			}

			return uniqueId.Value;
		}
	}
}
