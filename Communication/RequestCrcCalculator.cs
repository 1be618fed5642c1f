/*
 * Computes a 16-bit CRC over the ASCII bytes of a request, processing each byte most significant
 * bit first, with polynomial 0x1021 and start value 0xFFFF.
 */
using System;
using System.Text;

namespace SafetyTool.Communication
{
	/// <summary>
	/// Calculates the crc of a communication message.
	/// </summary>
	internal sealed class RequestCrcCalculator : CyclicRedundancyCheckCalculator
	{
		/// <completionlist cref="RequestCrcCalculator"/>
		public override ushort CalculateCrc(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			// The uint register collects bits above bit 15 as it shifts, but only the low 16 bits
			// are kept on return, so an empty string yields 0xFFFF.
			var crcReg = (uint)0xffff;
			var data = Encoding.ASCII.GetBytes(text);
			foreach (var b in data)
			{
				var curByte = (uint)b << 8;
				for (var i = 0; i < 8; i++)
				{
					if (((crcReg ^ curByte) & 0x8000) != 0x0000)
					{
						crcReg = (crcReg << 1) ^ 0x1021; // x^16 + x^12 + x^5 + 1 --> CRC16
					}
					else
					{
						crcReg <<= 1;
					}
					curByte <<= 1;
				}
			}

			return (ushort)crcReg;
		}
	}
}
