using System;

namespace SafetyTool.BaseUnits
{
    /// <summary>
    /// Numerator and denominator passed to the comparison of device values. The parameterless
    /// constructor gives 1/1, which the mapping unit requires. Nothing here rejects a zero
    /// denominator.
    /// </summary>
    public sealed class InternalQuantification
    {
        public InternalQuantification(UInt16 numerator, UInt16 denominator)
        {
            this.Numerator = numerator;
            this.Denominator = denominator;
        }

        public InternalQuantification() : this(1, 1)
        { }

        private UInt16 numerator;
        public UInt16 Numerator
        {
            get { return this.numerator; }
            set { this.numerator = value; }
        }

        private UInt16 denominator;
        public UInt16 Denominator
        {
            get { return this.denominator; }
            set { this.denominator = value; }
        }
    } 
}
