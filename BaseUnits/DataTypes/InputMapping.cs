using System;
using System.Xml.Serialization;


namespace SafetyTool.BaseUnits.DataTypes
{
	/// <summary>
	/// Copies of this struct share one LogicalInputs array, so changing a slot through one copy
	/// shows in every copy.
	/// </summary>
	[Serializable]
	[XmlRoot("InputMapping")]
	public struct InputMapping : IComparable<InputMapping>
	{
		#region Fields (3) 

		byte numberOfVirtualInput;
		bool isUsed;
		LogicalInput[] logicalInputs;

		#endregion Fields 

		#region Constructors (2) 

		/// <summary>
		/// Constructor for an existing InputMapping as <see cref="PtMaskS"/> structure.
		/// </summary>
		/// <param name="ptMaskS"><see cref="PtMaskS"/> structure to be converted.</param>
		public InputMapping(PtMaskS ptMaskS)
			: this()
		{
			LogicalInput[] mapping = new LogicalInput[7];

			// 0xFF in the virtual input byte marks the whole mapping as unused; any other value
			// means used.
			IsUsed = (ptMaskS.NumberOfVirtualInput & 0xFF) != 0xFF;

			if (IsUsed)
			{
				NumberOfVirtualInput = ptMaskS.NumberOfVirtualInput;

				for (int i = 0; i < 7; i++)
				{
					// Each byte holds the logic input number in its low seven bits and the
					// inversion flag in bit 7. Low bits 0x7F mean the slot is unused, whatever bit
					// 7 holds. For example, 0x85 is input 5 inverted, and both 0x7F and 0xFF are
					// unused.
					mapping[i].IsUsed = (ptMaskS.NumberOfLogicInputs[i] & 0x7F) != 0x7F;

					if (mapping[i].IsUsed)
					{
						mapping[i].Number = (byte)(ptMaskS.NumberOfLogicInputs[i] & 0x7F);
						mapping[i].IsInverted = (ptMaskS.NumberOfLogicInputs[i] & 0x80) == 0x80;
					}
					else
					{
						mapping[i].Number = 0;
						mapping[i].IsInverted = false;
					}
				}
			}
			else
			{
				// The slots stay unused because IsUsed defaults to false.
				NumberOfVirtualInput = 0;

				for (int i = 0; i < 7; i++)
				{
					mapping[i].Number = 0;
					mapping[i].IsInverted = false;
				}
			}

			LogicalInputs = mapping;
		}

		/// <summary>
		/// Constructor for creating a new InputMapping.
		/// </summary>
		/// <param name="isUsed">Indicates of mapping is used or unused.</param>
		/// <param name="numberOfVirtualInput">Number of the virtual input for the mapping.</param>
		/// <param name="logicInputs">Array of <see cref="LogicalInput"/> structures.</param>
		public InputMapping(bool isUsed, byte numberOfVirtualInput, LogicalInput[] logicInputs)
			: this()
		{
			IsUsed = isUsed;
			NumberOfVirtualInput = numberOfVirtualInput;
			LogicalInputs = logicInputs;
		}

		#endregion Constructors 

		#region Properties (3) 

		/// <summary>
		/// Logic input mapping. Contains seven <see cref="LogicalInput"/> structures.
		/// </summary>
		[XmlElement("LogicalInputs", typeof(LogicalInput))]
		public LogicalInput[] LogicalInputs
		{
			get { return logicalInputs; }
			set { logicalInputs = value; }
		}

		/// <summary>
		/// Indicates if the mapping is used or unused.
		/// </summary>
		[XmlAttribute("IsUsed")]
		public bool IsUsed
		{
			get { return isUsed; }
			set { isUsed = value; }
		}

		/// <summary>
		/// Number of the virtual input.
		/// </summary>
		[XmlAttribute("NumberOfVirtualInput")]
		public byte NumberOfVirtualInput
		{
			get { return numberOfVirtualInput; }
			set { numberOfVirtualInput = value; }
		}

		#endregion Properties 

		#region Methods (5) 

		// Public Methods (3) 

		/// <summary>
		/// Comapares the InputMapping to another InputMapping.
		/// </summary>
		/// <param name="other"><see cref="InputMapping"/> to be compared to the current one.</param>
		/// <returns>A positive number if the current InputMapping is greater than the other InputMapping, a negative number if it is lower than the other one; zero if they are equal.</returns>
		public int CompareTo(InputMapping other)
		{
			int result = IsUsed.CompareTo(other.IsUsed);
			if (result != 0) return result;

			// The seven logic inputs are compared slot by slot, and the first difference decides.
			// The virtual input number is compared only after that. Both arrays need at least
			// seven entries, so a default instance with a null array throws here.
			for (int i = 0; i < 7; i++)
			{
				result = LogicalInputs[i].CompareTo(other.LogicalInputs[i]);
				if (result != 0) return result;
			}

			if (result == 0)
			{
				result = NumberOfVirtualInput.CompareTo(other.NumberOfVirtualInput);
			}

			return result;
		}

		/// <summary>
		/// Converts the InputMapping to a <see cref="PtMaskS"/> structure.
		/// </summary>
		/// <returns>The converted <see cref="PtMaskS"/> structure.</returns>
		public PtMaskS ToPtMaskS()
		{
			if (IsUsed)
			{
				byte[] logicInputs = new byte[7];

				for (int i = 0; i < 7; i++)
				{
					if (LogicalInputs[i].IsUsed)
					{
						// For example, Number 5 inverted gives 0x85. Number must stay in 0 to 126:
						// 127 reads back as unused, and higher values spill into the inversion
						// bit.
						logicInputs[i] = (byte)(LogicalInputs[i].Number | (Convert.ToByte(LogicalInputs[i].IsInverted) << 7));
					}
					else
					{
						// 0xFF reads back as unused because only the low seven bits are checked.
						logicInputs[i] = 0xFF;
					}
				}

				return new PtMaskS(NumberOfVirtualInput, logicInputs);
			}
			else
			{
				// An unused mapping exports PtMaskS.Empty, whatever its slots and number hold.
				return PtMaskS.Empty;
			}
		}

		// Public Methods (2) 

		public override bool Equals(object obj)
		{
			return (obj is InputMapping) ? this == (InputMapping)obj : false;
		}


		public override int GetHashCode()
		{
			int s = IsUsed.GetHashCode();

			s += NumberOfVirtualInput.GetHashCode();

			for (int i = 0; i < 7; i++)
			{
				s += LogicalInputs[i].GetHashCode();
			}

			return s;
		}

		#endregion Methods 

		#region Operators (2) 

		/// <summary>
		/// Equality is defined by CompareTo, so it carries the same ordering and the same need for
		/// seven entries.
		/// </summary>
		public static bool operator ==(InputMapping x, InputMapping y)
		{
			return x.CompareTo(y) == 0;
		}

		public static bool operator !=(InputMapping x, InputMapping y)
		{
			return !(x == y);
		}

		#endregion Operators 
	}
}
