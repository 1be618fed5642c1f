using System.ComponentModel; // für Enum-Beschreibung ("Description")

namespace SafetyTool.BaseUnits.DataTypes
{
    /// <summary>
    /// Geschwindigkeitseinheiten
    /// </summary>
    public enum VelUnitsEnum : ushort
    {
        /// <summary>
        /// "Nicht definiert"
        /// </summary>
        [Description("Nicht definiert")]
        Undefined = 0,
        /// <summary>
        /// "Umdrehung pro Sekunde"
        /// </summary>
        [Description("Umdrehung pro Sekunde")]
        RevolutionPerSecond = 1,
        /// <summary>
        /// "Umdrehung pro Minute"
        /// </summary>
        [Description("Umdrehung pro Minute")]
        RevolutionPerMinute = 2,
        /// <summary>
        /// "Grad pro Sekunde"
        /// </summary>
        [Description("Grad pro Sekunde")]
        DegreePerSecond = 3,
        /// <summary>
        /// "Meter pro Sekunde"
        /// </summary>
        [Description("Meter pro Sekunde")]
        MeterPerSecond = 4,
        /// <summary>
        /// "Millimeter pro Sekunde"
        /// </summary>
        [Description("Millimeter pro Sekunde")]
        MillimeterPerSecond = 5,
        /// <summary>
        /// "Micrometer pro Sekunde"
        /// </summary>
        [Description("Micrometer pro Sekunde")]
        MicrometerPerSecond = 6,
        /// <summary>
        /// "Inch pro Sekunde"
        /// </summary>
        [Description("Inch pro Sekunde")]
        InchPerSecond = 7,
        /// <summary>
        /// "Benutzerdefiniert"
        /// </summary>
        [Description("Benutzerdefiniert")]
        UserDefined = 8,
        /// <summary>
        /// Radiant pro Sekunde
        /// </summary>
        [Description("Radiant pro Sekunde")]
        RadianPerSecond = 9,
    }

    /// <summary>
    /// Sensortypen
    /// </summary>
    public enum SensorTypeEnum : uint
    {
        /// <summary>
        /// "0: Nicht genutzt"
        /// </summary>
        [Description("0: Nicht genutzt")]
        NotUsed = 0,
        /// <summary>
        /// "1: Allg. Sicherer Eingang"
        /// </summary>
        [Description("1: Allg. Sicherer Eingang")]
        SafeInput = 1,
        /// <summary>
        /// "2: Not-Halt-Schaltgerät"
        /// </summary>
        [Description("2: Not-Halt-Schaltgerät")]
        EmergencyStopDevice = 2,
        /// <summary>
        /// "3: Zustimmtaster"
        /// </summary>
        [Description("3: Zustimmtaster")]
        EnableSwitch = 3,
        /// <summary>
        /// "4: Zweihand-Bediengerät"
        /// </summary>
        [Description("4: Zweihand-Bediengerät")]
        TwoHandControlUnit = 4,
        /// <summary>
        /// "5: Start-Taster"
        /// </summary>
        [Description("5: Start-Taster")]
        StartSwitch = 5,
        /// <summary>
        /// "6: Türverriegelung"
        /// </summary>
        [Description("6: Türverriegelung")]
        DoorLockingDevice = 6,
        /// <summary>
        /// "7: Sicherer Referenzschalter"
        /// </summary>
        [Description("7: Sicherer Referenzschalter")]
        SafeReferenceSwitch = 7,
        /// <summary>
        /// "8: Lichtgitter"
        /// </summary>
        [Description("8: Lichtgitter")]
        LightCurtain = 8,
        /// <summary>
        /// "9: Rückmeldung Bremse"
        /// </summary>
        [Description("9: Rückmeldung Bremse")]
        BrakeResponse = 9,
        /// <summary>
        /// "10: Allg. einkanaliger Eingang"
        /// </summary>
        [Description("10: Allg. einkanaliger Eingang")]
        SingleChannelInput = 10,
        /// <summary>
        /// "11: Betriebsartenschalter"
        /// </summary>
        [Description("11: Betriebsartenschalter")]
        OperatingMode = 11,
        /// <summary>
        /// "12: Fehler quittieren"
        /// </summary>
        [Description("12: Fehler quittieren")]
        ErrorAcknowledgement = 12,
        /// <summary>
        /// "13: Sicherheitsfunktion beenden / Wiederanlauf"
        /// </summary>
        [Description("13: Sicherheitsfunktion beenden / Wiederanlauf")]
        QuitSafetyFunction = 13,
    }

    /// <summary>
    /// Auswahl der Pulssignale
    /// </summary>
    public enum PulseSelEnum : ushort
    {
        /// <summary>
        /// 0 = keine
        /// </summary>
        [Description("0 = keine")]
        NotUsedAB = 0,
        /// <summary>
        /// 1 = DOUT40A/B (für DIN40 bis DIN43, Konvention: DOUT4xA/B -> DIN4xA/B)
        /// </summary>
        [Description("1 = DOUT40A/B (für DIN40 bis DIN43, Konvention: DOUT4xA/B -> DIN4xA/B)")]
        Dout40AB = 1,
        /// <summary>
        /// 2 = DOUT41A/B (für DIN40 bis DIN43, Konvention: DOUT4xA/B -> DIN4xA/B)
        /// </summary>
        [Description("2 = DOUT41A/B (für DIN40 bis DIN43, Konvention: DOUT4xA/B -> DIN4xA/B)")]
        Dout41AB = 2,
        /// <summary>
        /// 3 = DOUT42A/B (für DIN40 bis DIN43, Konvention: DOUT4xA/B -> DIN4xA/B)
        /// </summary>
        [Description("3 = DOUT42A/B (für DIN40 bis DIN43, Konvention: DOUT4xA/B -> DIN4xA/B)")]
        Dout42AB = 3,
        /// <summary>
        /// 4 = keine
        /// </summary>
        [Description("4 = keine")]
        NotUsedA = 4,
        /// <summary>
        /// 5 = DOUT40A
        /// </summary>
        [Description("5 = DOUT40A")]
        Dout40A = 5,
        /// <summary>
        /// 6 = DOUT40B
        /// </summary>
        [Description("6 = DOUT40B")]
        Dout40B = 6,
        /// <summary>
        /// 7 = DOUT41A
        /// </summary>
        [Description("7 = DOUT41A")]
        Dout41A = 7,
        /// <summary>
        /// 8 = DOUT41B
        /// </summary>
        [Description("8 = DOUT41B")]
        Dout41B = 8,
        /// <summary>
        /// 9 = DOUT42A
        /// </summary>
        [Description("9 = DOUT42A")]
        Dout42A = 9,
        /// <summary>
        /// 10 = DOUT42B
        /// </summary>
        [Description("10 = DOUT42B")]
        Dout42B = 10,
    }
}
