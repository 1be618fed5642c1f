namespace SafetyTool.BaseUnits.DataTypes
{
	using System;
	using System.Globalization;
	using System.Xml.Serialization;

	/// <summary>
	/// Any kind of revision number.
	/// </summary>
	[Serializable]
	[XmlRoot("Revision")]
	public struct Revision
	{
		/// <summary>
		/// Both parts are exposed as settable properties because XmlSerializer writes and reads
		/// them as the Main and Sub attributes.
		/// </summary>
		private ushort main, sub;

		/// <summary>
		/// Initializes a new revision.
		/// </summary>
		/// <param name="main">The main revision.</param>
		/// <param name="sub">The sub revision.</param>
		public Revision(ushort main, ushort sub)
			: this()
		{
			// The this() call above zeroes the fields first, because a struct constructor may not
			// call property setters before every field is assigned.
			this.Main = main;
			this.Sub = sub;
		}

		/// <summary>
		/// The main revision.
		/// </summary>
		[XmlAttribute("Main")]
		public ushort Main
		{
			get
			{
				return this.main;
			}
			set
			{
				this.main = value;
			}
		}

		/// <summary>
		/// The sub revision.
		/// </summary>
		[XmlAttribute("Sub")]
		public ushort Sub
		{
			get
			{
				return this.sub;
			}
			set
			{
				this.sub = value;
			}
		}
		/// <summary>
		/// Overrides <see cref="object.Equals"/> of <see cref="object"/>.
		/// </summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>True, if the both objects are equal.</returns>
		public override bool Equals(object obj)
		{
			return (obj is Revision) && this == (Revision)obj;
		}

		/// <summary>
		/// Overrides <see cref="object.GetHashCode"/> of <see cref="object"/>.
		/// </summary>
		/// <returns>The calculated hash code.</returns>
		public override int GetHashCode()
		{
			// Swapped parts, such as 1.2 and 2.1, give the same hash. Equals still tells them
			// apart.
			return this.Main.GetHashCode() ^ this.Sub.GetHashCode();
		}

		/// <summary>
		/// Tests two given instances for equality.
		/// </summary>
		/// <param name="x">The first instance.</param>
		/// <param name="y">The second instance.</param>
		/// <returns>True, if both instances are equal.</returns>
		public static bool operator== (Revision x, Revision y)
		{
			return x.Main == y.Main && x.Sub == y.Sub;
		}

		/// <summary>
		/// Tests two given instances for inequality.
		/// </summary>
		/// <param name="x">The first instance.</param>
		/// <param name="y">The second instance.</param>
		/// <returns>True, if both instances are not equal.</returns>
		public static bool operator!= (Revision x, Revision y)
		{
			return !(x == y);
		}

		/// <summary>
		/// Returns the string representation of this instance.
		/// </summary>
		/// <returns>The string representation of this instance.</returns>
		public override string ToString()
		{
			// Main 1 and Sub 12 give "1.12". Invariant culture keeps the output the same on every
			// machine.
			return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", this.Main, this.Sub);
		}
	}
}
