/*
 * Names of base communication objects that can be passed to a manager's lookup by name.
 */
namespace SafetyTool.CommunicationObjects
{
	public static class KnownBaseCommunicationObjectNames
	{
		public const string DeviceSerialNumber = "srvc_device_serial_num";

		/// <summary>
		/// The safety module serial number is spread over three objects: high, mid and low.
		/// </summary>
		public const string SafetyModuleSerialNumberHigh = "srvc_fsm_act_ser_hi";

		public const string SafetyModuleSerialNumberMid = "srvc_fsm_act_ser_mid";

		public const string SafetyModuleSerialNumberLow = "srvc_fsm_act_ser_lo";

		public const string Rs232Commando = "rs232_kommando";
	}
}
