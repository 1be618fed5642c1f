/*
 * Turns a value read from the device as text into a value of the value type T.
 */
namespace SafetyTool.CommunicationObjects
{
	internal interface IBaseParameterValueConverter<T> where T : struct
	{
		T ConvertValue(string deviceValue);
	}
}
