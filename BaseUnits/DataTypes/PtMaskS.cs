namespace SafetyTool.BaseUnits.DataTypes
{
	using System;
	using System.Globalization;
	using System.Text.RegularExpressions;


	/// <summary>
	/// Represents a PT mask value.
	/// </summary>
	public struct PtMaskS : IComparable<PtMaskS>
	{
		/// <summary>
		/// Exactly sixteen hex digits of either case: seven logical-input bytes in order, then the
		/// virtual-input byte last. Two digits per byte keep every value within 0 to 255, so the
		/// byte.Parse calls below cannot overflow.
		/// </summary>
		private static readonly Regex ptMaskSRegex = new Regex(@"^(?<NumberOfLogicalInput0>[0-9a-fA-F]{2})(?<NumberOfLogicalInput1>[0-9a-fA-F]{2})(?<NumberOfLogicalInput2>[0-9a-fA-F]{2})(?<NumberOfLogicalInput3>[0-9a-fA-F]{2})(?<NumberOfLogicalInput4>[0-9a-fA-F]{2})(?<NumberOfLogicalInput5>[0-9a-fA-F]{2})(?<NumberOfLogicalInput6>[0-9a-fA-F]{2})(?<NumberOfVirtualInput>[0-9a-fA-F]{2})$", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.Singleline);


		private readonly byte[] numberOfLogicInputs;

		private readonly byte numberOfVirtualInput;


		/// <summary>
		/// Initializes a new instance of the <see cref="PtMaskS"/> structure.
		/// </summary>
		/// <param name="numberOfVirtualInput">Number of virtual inputs.</param>
		/// <param name="numberOfLogicInputs">Number of logical inputs.</param>
		public PtMaskS(byte numberOfVirtualInput, byte[] numberOfLogicInputs)
		{
			// Seven logical bytes is the count that the regex, ToString and CompareTo all index.
			// Any other length is rejected here.
			if(numberOfLogicInputs.Length != 7)
			{
				throw new ArgumentException("Wrong number of virtual outputs!");
			}
			this.numberOfVirtualInput = numberOfVirtualInput;
			// The array is kept as passed, not copied. The public getter returns clones.
			this.numberOfLogicInputs = numberOfLogicInputs;
		}

		/// <summary>
		/// Gets the number of virtual inputs.
		/// </summary>
		public byte NumberOfVirtualInput
		{
			get
			{
				return this.numberOfVirtualInput;
			}
		}

		/// <summary>
		/// Gets the number of logical inputs per logic group.
		/// </summary>
		public byte[] NumberOfLogicInputs
		{
			get
			{
				return (byte[])this.numberOfLogicInputs.Clone();
			}
		}

		/// <summary>
		/// Gets an invalid PT mask.
		/// </summary>
		public static PtMaskS Empty
		{
			get
			{
				// All bytes are 255, written as "FFFFFFFFFFFFFFFF", so this mask sorts after every
				// other mask. Each call builds a new array.
				return new PtMaskS(255, new byte[] { 255, 255, 255, 255, 255, 255, 255 });
			}
		}

		#region IComparable<PtMaskS> Members
		/// <summary>
		/// Compares this PT mask against another PT mask.
		/// </summary>
		/// <param name="other">The other PT mask.</param>
		/// <returns>
		/// A signed number indicating the relative values of this instance and the <paramref name="other"/> parameter.
		/// <list type="table">
		/// <listheader>
		/// <term>Value</term>
		/// <description>Description</description>
		/// </listheader>
		/// <item>
		/// <term>Less than zero</term>
		/// <description>This instance precedes the <paramref name="other"/> in the sort order.</description>
		/// </item>
		/// <item>
		/// <term>Zero</term>
		/// <description>This instance occurs in the same position in the sort order as the <paramref name="other"/>.</description>
		/// </item>
		/// <item>
		/// <term>Greater than zero</term>
		/// <description>This instance follows the <paramref name="other"/> in the sort order.</description>
		/// </item>
		/// </list>
		/// </returns>
		public int CompareTo(PtMaskS other)
		{
			// Compares the logical bytes from index 0 to 6 and then the virtual byte last, which
			// is the same order as the text form. The result therefore agrees with an ordinal
			// comparison of the ToString output.
			int r = 0;
			for (int i = 0; i < 7; i++)
			{
				r = this.numberOfLogicInputs[i].CompareTo(other.numberOfLogicInputs[i]);
				if (r != 0)
				{
					return r;
				}
			}
			if (r == 0)
			{
				r = this.numberOfVirtualInput.CompareTo(other.numberOfVirtualInput);
			}
			return r;
		}
		#endregion

		/// <summary>
		/// Returns a value indicating whether this instance is equal to a specified object.
		/// </summary>
		/// <param name="obj">An object to compare to this instance.</param>
		/// <returns>true if obj is a <see cref="PtMaskS"/> and has the same value as this instance; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			return (obj is PtMaskS) && this == (PtMaskS)obj;
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// Uses the same Base64 form as ==, so equal masks get equal hashes.
			return this.NumberOfVirtualInput.GetHashCode() ^ Convert.ToBase64String(this.NumberOfLogicInputs).GetHashCode();
		}

		/// <summary>
		/// Converts the value of this instance to its equivalent string representation.
		/// </summary>
		/// <returns>The string representation of the value of this instance.</returns>
		public override string ToString()
		{
			// Uppercase with two digits per byte, so Parse reads the text back to an equal mask.
			// Logical inputs 1 to 7 and virtual input 8 give "0102030405060708".
			return string.Format(
				CultureInfo.InvariantCulture,
				"{0:X2}{1:X2}{2:X2}{3:X2}{4:X2}{5:X2}{6:X2}{7:X2}",
				this.numberOfLogicInputs[0],
				this.numberOfLogicInputs[1],
				this.numberOfLogicInputs[2],
				this.numberOfLogicInputs[3],
				this.numberOfLogicInputs[4],
				this.numberOfLogicInputs[5],
				this.numberOfLogicInputs[6],
				this.NumberOfVirtualInput);
		}

		/// <summary>
		/// Tests two instances of <see cref="PtMaskS"/> for equality.
		/// </summary>
		/// <param name="x">A <see cref="PtMaskS"/> instance.</param>
		/// <param name="y">A <see cref="PtMaskS"/> instance.</param>
		/// <returns>true, if both instances are equal; otherwise false.</returns>
		public static bool operator== (PtMaskS x, PtMaskS y)
		{
			// Base64 strings of equal-length arrays match exactly when every byte matches.
			return x.NumberOfVirtualInput == y.NumberOfVirtualInput
				   && Convert.ToBase64String(x.NumberOfLogicInputs) == Convert.ToBase64String(y.NumberOfLogicInputs);
		}

		/// <summary>
		/// Tests two instances of <see cref="PtMaskS"/> for inequality.
		/// </summary>
		/// <param name="x">A <see cref="PtMaskS"/> instance.</param>
		/// <param name="y">A <see cref="PtMaskS"/> instance.</param>
		/// <returns>true, if both instances are not equal; otherwise false.</returns>
		public static bool operator!= (PtMaskS x, PtMaskS y)
		{
			return !(x == y);
		}

		/// <summary>
		/// Converts a string representation of a PT mask value to the PT mask equivalent.
		/// </summary>
		/// <param name="s">A string that contains the PT mask value to convert.</param>
		/// <returns>A <see cref="PtMaskS"/> equivalent to the value contained in <paramref name="s"/>.</returns>
		/// <exception cref="System.ArgumentNullException"><paramref name="s"/> is null.</exception>
		/// <exception cref="System.FormatException"><paramref name="s"/> does not represent a number in a valid format.</exception>
		public static PtMaskS Parse(string s)
		{
			if(s == null)
			{
				throw new ArgumentNullException("s");
			}
			
			var match = ptMaskSRegex.Match(s);
			// Anything other than sixteen hex digits falls through to the FormatException.
			if (match.Success)
			{
				var numberOfVirtualInput = byte.Parse(
					match.Groups["NumberOfVirtualInput"].Value,
					NumberStyles.HexNumber,
					CultureInfo.InvariantCulture);

				// The array follows the text order of groups 0 to 6. The constructor takes the
				// virtual byte first, although the text carries it last.
				var numberOfLogicInputs = new byte[]
										  {
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput0"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput1"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput2"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput3"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput4"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput5"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
											  byte.Parse(
											  match.Groups[
												  "NumberOfLogicalInput6"
												  ].
												  Value, NumberStyles.HexNumber,
											  CultureInfo.
												  InvariantCulture),
										  };

				return new PtMaskS(numberOfVirtualInput, numberOfLogicInputs);
			}

			throw new FormatException("Invalid format");
		}
	}
}
