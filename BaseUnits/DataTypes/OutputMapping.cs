using System;
using System.Xml.Serialization;


namespace SafetyTool.BaseUnits.DataTypes
{
    /// <summary>
    /// Represents a output mapping.
    /// </summary>
    [Serializable]
    [XmlRoot("OutputMapping")]
    public struct OutputMapping : IComparable<OutputMapping>
    {
        #region Fields (3) 

        bool isUsed;
        bool isInverted;
        VirtualOutput[] virtualOutputs;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Constructer which creates a new OutputMapping structure from a <see cref="PtAmapExtS"/> structure.
        /// </summary>
        /// <param name="ptAmapExtS">Source <see cref="PtAmapExtS"/> structure where the output mapping is taken from.</param>
        public OutputMapping(PtAmapExtS ptAmapExtS)
            : this()
        {
            // The mapping counts as used when any byte differs from exactly 0x7F. So seven 0xFF
            // bytes give a used mapping whose slots all read as unused.
            IsUsed = AreVirtualOutputsUsed(ptAmapExtS);
            // Only exactly 0x80 means inverted; 0x81 reads as not inverted. The logic output
            // number itself is not kept.
            IsInverted = ptAmapExtS.NumberOfLogicOutput == 0x80;
            VirtualOutput[] virtualOutputs = new VirtualOutput[7];
            for (int i = 0; i < 7; i++)
            {
                // This uses the same encoding as InputMapping: the number in the low seven bits,
                // 0x7F for unused, and bit 7 for inversion.
                virtualOutputs[i].IsUsed = (ptAmapExtS.NumberOfVirtualOutputs[i] & 0x7F) != 0x7F;
                if (virtualOutputs[i].IsUsed)
                {
                    virtualOutputs[i].Number = (byte)(ptAmapExtS.NumberOfVirtualOutputs[i] & 0x7F);
                    virtualOutputs[i].IsInverted = (ptAmapExtS.NumberOfVirtualOutputs[i] & 0x80) == 0x80;
                }
                else
                {
                    virtualOutputs[i].Number = 0;
                    virtualOutputs[i].IsInverted = false;
                }
            }
            VirtualOutputs = virtualOutputs;
        }

        /// <summary>
        /// Constructor which creates a new outputmapping.
        /// </summary>
        /// <param name="isUsed">Indicates whether the mapping should be used or not.</param>
        /// <param name="isInverted">Indicates whether logic output is inverted or not.</param>
        /// <param name="virtualOutputs">Array hold seven <see cref="VirtualOutput"/> structures.</param>
        public OutputMapping(bool isUsed, bool isInverted, VirtualOutput[] virtualOutputs)
            : this()
        {
            IsUsed = isUsed;
            IsInverted = isInverted;
            VirtualOutputs = virtualOutputs;
        }

        #endregion Constructors 

        #region Properties (3) 

        /// <summary>
        /// Indicates whether logic outout is inverted or not.
        /// </summary>
        [XmlAttribute("IsInverted")]
        public bool IsInverted
        {
            get { return isInverted; }
            set { isInverted = value; }
        }

        /// <summary>
        /// Indicates whether the mapping is used or not.
        /// </summary>
        [XmlAttribute("IsUsed")]
        public bool IsUsed
        {
            get { return isUsed; }
            set { isUsed = value; }
        }

        /// <summary>
        /// Array of virtual outputs.
        /// </summary>
        [XmlElement("VirtualOutputs", typeof(VirtualOutput))]
        public VirtualOutput[] VirtualOutputs
        {
            get { return virtualOutputs; }
            set { virtualOutputs = value; }
        }

        #endregion Properties 

        #region Methods (5) 

        // Public Methods (3) 

        /// <summary>
        /// Compares the current <see cref="OutputMapping"/> to another.
        /// </summary>
        /// <param name="other">Other output mapping.</param>
        /// <returns>Positive integer if current mapping is greater, negative if lower, zero if equal.</returns>
        public int CompareTo(OutputMapping other)
        {
            // The virtual outputs are compared slot by slot first, then IsInverted. IsUsed takes
            // no part, so two mappings that differ only in IsUsed compare equal.
            int result = 0;

            for (int i = 0; i < 7; i++)
            {
                result = VirtualOutputs[i].CompareTo(other.VirtualOutputs[i]);
                if (result != 0) return result;
            }

            if (result == 0)
            {
                result = IsInverted.CompareTo(other.IsInverted);
            }

            return result;
        }

        /// <summary>
        /// Converts to <see cref="PtAmapExtS"/> structure.
        /// </summary>
        /// <returns>Converted <see cref="PtAmapExtS"/> structure.</returns>
        public PtAmapExtS ToPtAmapExtS()
        {

            // A fresh array is made for each call and handed to PtAmapExtS, which keeps it without
            // copying.
            byte[] virtualOut = new byte[7];

            // When the mapping is not used, all seven slots become 0x7F and the logic byte 0x00,
            // which the constructor reads back as IsUsed false. A used mapping whose slots are all
            // unused produces the same bytes, so it also reads back as not used.
            if (IsUsed)
            {
                for (int i = 0; i < 7; i++)
                {
                    if (VirtualOutputs[i].IsUsed)
                    {
                        // For example, Number 3 inverted gives 0x83. Number must stay in 0 to 126,
                        // because 127 reads back as unused.
                        virtualOut[i] = (byte)(VirtualOutputs[i].Number | (Convert.ToByte(VirtualOutputs[i].IsInverted) << 7));
                    }
                    else
                    {
                        // 0x7F is the unused marker that PtAmapExtS and AreVirtualOutputsUsed look
                        // for.
                        virtualOut[i] = 0x7F;
                    }
                }
                // The logic byte carries only the inversion flag, 0x80 or 0x00, matching the exact
                // 0x80 test in the constructor.
                byte logicOut = (byte)(Convert.ToByte(IsInverted) << 7);
                return new PtAmapExtS(logicOut, virtualOut);
            }
            else
            {
                // not used
                return new PtAmapExtS(0x00, new byte[] { 0x7F, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F, 0x7F });
            }
        }

        // Public Methods (2) 

        public override bool Equals(object obj)
        {
            return (obj is OutputMapping) ? this == (OutputMapping)obj : false;
        }

        /// <summary>
        /// Like CompareTo, the hash leaves out IsUsed. It needs seven non-null VirtualOutputs
        /// entries.
        /// </summary>
        public override int GetHashCode()
        {
            int s = IsInverted.GetHashCode();

            for (int i = 0; i < 7; i++)
            {
                s += VirtualOutputs[i].GetHashCode();
            }

            return s;
        }

        #endregion Methods 

        #region Operators (2) 

        // Public Operators (2) 

        public static bool operator ==(OutputMapping x, OutputMapping y)
        {
            return x.CompareTo(y) == 0;
        }



        public static bool operator !=(OutputMapping x, OutputMapping y)
        {
            return !(x == y);
        }
        #endregion Operators 

        // Private Methods (1) 

        private static bool AreVirtualOutputsUsed(PtAmapExtS ptAmapExtS)
        {
            // This tests for exactly 0x7F, not the low seven bits, unlike the per-slot decoding.
            for (int i = 0; i < 7; i++)
            {
                if (ptAmapExtS.NumberOfVirtualOutputs[i] != 0x7F) return true;
            }

            return false;
        }

    }
}
