/*
 * Holds one logical input reference, made of a used flag, a byte number and an inversion flag,
 * which XmlSerializer writes as three attributes on a LogicalInput element, and gives these values
 * a total ordering so they can be sorted and compared.
 */
using System;
using System.Xml.Serialization;

namespace SafetyTool.BaseUnits.DataTypes
{
    [Serializable]
    [XmlRoot("LogicalInput")]
    public struct LogicalInput : IComparable<LogicalInput>
    {
        private bool isUsed;
        /// <summary>
        /// Chaining to this() zeroes every backing field first, which lets the constructor assign
        /// through the property setters.
        /// </summary>
        public LogicalInput(bool isUsed, byte number, bool isInverted) : this()
        {
            IsUsed = isUsed;
            Number = number;
            IsInverted = isInverted;
        }

        [XmlAttribute("IsUsed")]
        public bool IsUsed
        {
            get { return this.isUsed; }
            set { this.isUsed = value; }
        }

        private byte number;
        [XmlAttribute("Number")]
        public byte Number
        {
            get { return this.number; }
            set { this.number = value; }
        }


        private bool isInverted;
        [XmlAttribute("IsInverted")]
        public bool IsInverted
        {
            get { return this.isInverted; }
            set { this.isInverted = value; }
        }

        /// <summary>
        /// Compares key by key and moves on only on a tie, IsUsed first with false below true, then
        /// Number, then IsInverted; so (false, 9, true) precedes (true, 1, false).
        /// </summary>
        public int CompareTo(LogicalInput other)
        {
            int result = 0;
            result = this.IsUsed.CompareTo(other.IsUsed);

            if (result == 0)
            {
                result = this.Number.CompareTo(other.Number);
            }

            if (result == 0)
            {
                result = this.IsInverted.CompareTo(other.IsInverted);
            }

            return result;
        }
    }
}
