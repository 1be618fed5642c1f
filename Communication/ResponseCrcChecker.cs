using System;
using System.Text;

namespace SafetyTool.Communication
{
    /// <summary>
    /// Calculate CRC sum over a given text for a response transmission.
    /// </summary>
    internal sealed class ResponseCrcChecker : CyclicRedundancyCheckCalculator
    {
        /// <completionlist cref="ResponseCrcChecker"/>
        public override ushort CalculateCrc(string text)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text");
			}

			// Responses start from 0 with polynomial 0x8005, processed MSB first and without final
			// XOR; empty text therefore gives 0.
			var crcReg = (uint)0x0;
			var data = Encoding.ASCII.GetBytes(text);
			foreach (var b in data)
			{
				var curByte = (uint)b << 8;
				for (var i = 0; i < 8; i++)
				{
					if (((crcReg ^ curByte) & 0x8000) != 0x0000)
					{
						crcReg = (crcReg << 1) ^ 0x8005; // x^16 + x^15 + x^2 +1 --> CRC16
					}
					else
					{
						crcReg <<= 1;
					}
					curByte <<= 1;
				}
			}

			// Only the low 16 bits are kept; higher bits left in the uint register by shifting are
			// discarded here.
			return (ushort)crcReg;
        }
    }
}
