/*
 * Carries a ratio as an unsigned 16-bit numerator and denominator, both mutable, for comparing
 * device values; the parameterless constructor gives 1/1.
 */
using System;

namespace SafetyTool.BaseUnits
{
    public sealed class InternalQuantification
    {
        /// <summary>
        /// Neither value is checked, so a zero denominator is accepted here.
        /// </summary>
        public InternalQuantification(System.UInt16 numerator, System.UInt16 denominator)
        {
            this.Numerator = numerator;
            this.Denominator = denominator;
        }

        public InternalQuantification() : this(1, 1)
        { }

        private System.UInt16 numerator;
        public System.UInt16 Numerator
        {
            get { return this.numerator; }
            set { this.numerator = value; }
        }

        private System.UInt16 denominator;
        public System.UInt16 Denominator
        {
            get { return this.denominator; }
            set { this.denominator = value; }
        }
    } 
}
