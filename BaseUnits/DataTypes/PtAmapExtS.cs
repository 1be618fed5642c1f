/*
 * Holds one logic-output byte and seven virtual-output bytes, and converts them to and from a
 * 16-hex-digit string. The equality operators, Equals and GetHashCode treat the virtual outputs as
 * a set. For that set, slot order, duplicates and the value 127 do not count. CompareTo instead
 * sorts both arrays and compares all seven bytes, including 127s and duplicates, before the logic
 * output. So CompareTo can return nonzero for two values that == reports as equal.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;


namespace SafetyTool.BaseUnits.DataTypes
{
	/// <summary>
	/// Represents an AmapExt_S structure of the SafetyNET.
	/// </summary>
	public struct PtAmapExtS : IComparable<PtAmapExtS>
	{
		#region Fields (3) 

		/// <summary>
		/// Value of a virtual-output slot that == and GetHashCode skip.
		/// </summary>
		private const byte UNUSEDVOUT = 127;
		private readonly byte[] numberOfVirtualOutputs;
		private readonly byte numberOfLogicOutput;

		#endregion Fields 

		#region Constructors (1) 

		public PtAmapExtS(byte numberOfLogicOutput, byte[] numberOfVirtualOutputs)
		{
			// Exactly seven entries are required; a null array throws NullReferenceException when
			// Length is read.
			if (numberOfVirtualOutputs.Length != 7) throw new ArgumentException("Wrong number of virtual outputs!");
			this.numberOfLogicOutput = numberOfLogicOutput;
			this.numberOfVirtualOutputs = numberOfVirtualOutputs;
		}

		#endregion Constructors 

		#region Properties (2) 

		public byte NumberOfLogicOutput
		{
			get { return numberOfLogicOutput; }
		}

		public byte[] NumberOfVirtualOutputs
		{
			// A fresh copy is returned on each read, so CompareTo can sort what it gets without
			// reordering the stored bytes.
			get { return (byte[])numberOfVirtualOutputs.Clone(); }
		}

		#endregion Properties 

		#region Methods (3) 

		// Public Methods (3) 

		public int CompareTo(PtAmapExtS other)
		{
			int result = 0;

			byte[] x = NumberOfVirtualOutputs;
			// Sorting makes the comparison ignore slot order: {3,127,…} and {127,3,…} sort alike.
			Array.Sort(x);
			byte[] y = other.NumberOfVirtualOutputs;
			Array.Sort(y);

			for (int i = 0; i < 7; i++)
			{
				result = x[i].CompareTo(y[i]);
				if (result != 0) return result;
			}

			// Reached only when all seven sorted bytes are equal, so the logic output decides the
			// result.
			if (result == 0)
			{
				result = NumberOfLogicOutput.CompareTo(other.NumberOfLogicOutput);
			}

			return result;
		}



		public override bool Equals(object obj)
		{
			return (obj is PtAmapExtS) ? this == (PtAmapExtS)obj : false;
		}


		public override int GetHashCode()
		{
			// Like ==, the hash takes the virtual outputs as a set, so order, duplicates and 127
			// entries leave it unchanged.
			int s = NumberOfLogicOutput.GetHashCode();

			foreach (byte vOut in new HashSet<byte>(NumberOfVirtualOutputs))
			{
				// The logic output occupies the low byte, and each distinct used virtual output is
				// added shifted up by eight bits.
				if (vOut != UNUSEDVOUT) s += vOut.GetHashCode() << 8;
			}

			return s;
		}


		public override string ToString()
		{
			// Writes the seven virtual outputs in slot order, then the logic output, each as two
			// uppercase hex digits. For example, all slots 0x7F with logic output 0x80 give
			// "7F7F7F7F7F7F7F80". Parse reads the same layout.
			return string.Format(CultureInfo.InvariantCulture, "{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}", NumberOfVirtualOutputs[0], NumberOfVirtualOutputs[1], NumberOfVirtualOutputs[2], NumberOfVirtualOutputs[3], NumberOfVirtualOutputs[4], NumberOfVirtualOutputs[5], NumberOfVirtualOutputs[6], NumberOfLogicOutput);
		}

		#endregion Methods 

		#region Operators (4) 

		// Public Operators (4) 

		public static bool operator ==(PtAmapExtS x, PtAmapExtS y)
		{
			// The logic output must match exactly before the virtual outputs are compared.
			if (x.NumberOfLogicOutput != y.NumberOfLogicOutput) return false;

			IList<byte> xVirtualOutputs = new List<byte>();
			IList<byte> yVirtualOutputs = new List<byte>();

			for (int i = 0; i < 7; i++)
			{
				byte vOut = x.NumberOfVirtualOutputs[i];
				// Builds the distinct used outputs of x: {5,5,127,…} contributes only 5.
				if (vOut != UNUSEDVOUT && !xVirtualOutputs.Contains(vOut)) xVirtualOutputs.Add(vOut);
			}

			for (int i = 0; i < 7; i++)
			{
				byte vOut = y.NumberOfVirtualOutputs[i];
				if (vOut != UNUSEDVOUT && !yVirtualOutputs.Contains(vOut)) yVirtualOutputs.Add(vOut);
			}

			// Equal counts of distinct values, plus every x value found in y, mean the two sets
			// are the same.
			if (xVirtualOutputs.Count != yVirtualOutputs.Count) return false;

			foreach (var xVout in xVirtualOutputs)
			{
				if (!yVirtualOutputs.Contains(xVout)) return false;
			}
			return true;
		}

		public static bool operator !=(PtAmapExtS x, PtAmapExtS y)
		{
			return !(x == y);
		}

		public static PtAmapExtS Parse(string s)
		{
			// The pattern is anchored, so the whole input must be exactly 16 hex digits in either
			// case.
			Match m = ptAmapExtSRegex.Match(s);


			if (m.Success)
			{
				byte numLogicOut = byte.Parse(m.Groups["NumberOfLogicalOutput"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				byte[] numberOfVirtualOutputs = new byte[7];
				numberOfVirtualOutputs[0] = byte.Parse(m.Groups["NumberOfVirtualOutput0"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				numberOfVirtualOutputs[1] = byte.Parse(m.Groups["NumberOfVirtualOutput1"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				numberOfVirtualOutputs[2] = byte.Parse(m.Groups["NumberOfVirtualOutput2"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				numberOfVirtualOutputs[3] = byte.Parse(m.Groups["NumberOfVirtualOutput3"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				numberOfVirtualOutputs[4] = byte.Parse(m.Groups["NumberOfVirtualOutput4"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				numberOfVirtualOutputs[5] = byte.Parse(m.Groups["NumberOfVirtualOutput5"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				numberOfVirtualOutputs[6] = byte.Parse(m.Groups["NumberOfVirtualOutput6"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
				return new PtAmapExtS(numLogicOut, numberOfVirtualOutputs);
			}

			// Any input that does not match, such as 15 digits or surrounding spaces, ends here.
			throw new FormatException("Invalid format");
		}

		#endregion Operators 

		/// <summary>
		/// ExplicitCapture keeps only the named groups that Parse reads.
		/// </summary>
		private static readonly Regex ptAmapExtSRegex = new Regex("^(?<NumberOfVirtualOutput0>[0-9a-fA-F]{2})(?<NumberOfVirtualOutput1>[0-9a-fA-F]{2})(?<NumberOfVirtualOutput2>[0-9a-fA-F]{2})(?<NumberOfVirtualOutput3>[0-9a-fA-F]{2})(?<NumberOfVirtualOutput4>[0-9a-fA-F]{2})(?<NumberOfVirtualOutput5>[0-9a-fA-F]{2})(?<NumberOfVirtualOutput6>[0-9a-fA-F]{2})(?<NumberOfLogicalOutput>[0-9a-fA-F]{2})$", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.Singleline);
	}
}
