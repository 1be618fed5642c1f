/*
 * Exercises IParameterManager from the harness across several areas. These are the defaults,
 * limits and types of single parameters, unit parameters feeding SystemOfUnitsSettings, and
 * project files with revisions and history. They also include import and comparison of safe
 * parameter sets and checks that formatted text matches a value. Files are produced by Save or by
 * the device access, then reopened through Load, ImportSafeParameterSet or the document managers
 * to build altered copies. Loads and imports that meet a missing, unknown or altered entry throw
 * and leave values, revision and history unchanged. A project saved under other units loads
 * converted, while a linear one is refused on the default settings.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.DataTypes;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.CommunicationObjects;
using SafetyTool.Documents;
using SafetyTool.Parameters;
using SafetyTool.Parameters.ParameterStore;
using SafetyTool.Parameters.Project;
using SafetyTool.Parameters.SafeParameterSet;
using Xunit;

namespace SafetyTool.Tests
{
    /// <summary>
    /// Parameters, through the real factories.
    /// </summary>
    public class ParametersTests
    {
        private readonly Harness harness = new Harness();

        private IParameterManager Parameters => this.harness.Parameters;

        [Fact]
        public void ParameterGivesItsDefaultLimitsAndWhetherItIsWriteable()
        {
            // Found by component and object number or by name, and both lookups return the same
            // instance.
            IParameter<decimal> speed = this.Parameters.GetParameter<decimal>(2, 1);

            Assert.Same(speed, this.Parameters.GetParameter<decimal>("sls_speed_limit"));
            Assert.Equal(256m, speed.Default);
            Assert.Equal(0m, speed.Minimum);
            Assert.Equal(3200m, speed.Maximum);
            Assert.True(speed.IsWriteable);

            // The parameter version defaults to 1.2, the version Connect expects, and cannot be
            // written.
            IParameter<Revision> version = this.Parameters.GetParameter<Revision>(KnownCommunicationObjectNames.ParameterVersion);
            Assert.Equal(new Revision(1, 2), version.Default);
            Assert.False(version.IsWriteable);

            // Asking for int where the parameter holds a decimal wraps the failed cast.
            Assert.IsType<InvalidCastException>(Assert.Throws<InvalidDataTypeException>(() => this.Parameters.GetParameter<int>("sls_speed_limit")).InnerException);
        }

        [Fact]
        public void UnitParametersMakeTheSystemOfUnits()
        {
            // The parameter manager starts out with the base unit manager's settings.
            Assert.True(this.Parameters.SystemOfUnitsSettings == this.harness.BaseUnits.SystemOfUnitsSettings);

            // Setting a unit parameter's Value changes SystemOfUnitsSettings at once, without any
            // save.
            this.Parameters.GetParameter<PosUnitsEnum>(KnownCommunicationObjectNames.PositionUnit).Value = PosUnitsEnum.Millimeter;
            this.Parameters.GetParameter<int>(KnownCommunicationObjectNames.GearRatioNumerator).Value = 3;

            Assert.Equal(PosUnitsEnum.Millimeter, this.Parameters.SystemOfUnitsSettings.PositionUnit);
            Assert.Equal(3, this.Parameters.SystemOfUnitsSettings.GearRatioNumerator);
        }

        [Fact]
        public void ProjectKeepsItsRevisionsHistoryAndValues()
        {
            string file = Harness.TempFile();
            IParameter<decimal> speed = this.Parameters.GetParameter<decimal>("sls_speed_limit");
            speed.Value = 100m;
            this.Parameters.Save(file, "alice", "first");
            speed.Value = 200m;
            this.Parameters.Save(file, "bob", "second");

            // New resets values to defaults, the revision to 0 and the history to empty. The speed
            // object taken earlier stays the instance that Load later fills.
            this.Parameters.New();
            Assert.Equal(256m, speed.Value);
            Assert.Equal(0u, this.Parameters.Revision);
            Assert.Empty(this.Parameters.History);

            Assert.True(this.Parameters.IsValidProjectFile(file).IsValid);
            Assert.True(this.Parameters.IsProjectLoadable(file));
            // Each save adds a checkpoint, so two saves give revisions 1 and 2. The second user
            // and description sit at History[1], and the values come from the last save.
            LoadResult result = this.Parameters.Load(file);

            Assert.False(result.Converted);
            Assert.Equal(200m, speed.Value);
            Assert.Equal(2u, this.Parameters.Revision);
            Assert.Equal(new[] { 1u, 2u }, this.Parameters.History.Select(checkpoint => checkpoint.Revision));
            Assert.Equal("bob", this.Parameters.History[1].User);
            Assert.Equal("second", this.Parameters.History[1].Description);
        }

        [Fact]
        public void ProjectOfAnotherSystemOfUnitsLoadsConverted()
        {
            string file = Harness.TempFile();
            this.Parameters.GetParameter<VelUnitsEnum>(KnownCommunicationObjectNames.VelocityUnit).Value = VelUnitsEnum.RevolutionPerSecond;
            this.Parameters.GetParameter<AccUnitsEnum>(KnownCommunicationObjectNames.AccelerationUnit).Value = AccUnitsEnum.RevolutionPerSecondSquared;
            this.Parameters.GetParameter<decimal>("sls_speed_limit").Value = 100m;
            // The file is saved per second while the base unit manager keeps its own settings, so
            // loading it must convert.
            this.Parameters.Save(file, "alice", "per second");
            this.Parameters.New();

            Assert.Equal(VelUnitsEnum.RevolutionPerSecond, this.Parameters.GetSystemOfUnitsSettingsOfProjectFile(file).VelocityUnit);
            LoadResult result = this.Parameters.Load(file);

            Assert.True(result.Converted);
            Assert.Equal(VelUnitsEnum.RevolutionPerSecond, result.OriginalSystemOfUnitsSettings.VelocityUnit);
            // After conversion the manager is back on the base unit manager's settings, and the
            // speed still reads 100.
            Assert.True(this.Parameters.SystemOfUnitsSettings == this.harness.BaseUnits.SystemOfUnitsSettings);
            Assert.Equal(100m, this.Parameters.GetParameter<decimal>("sls_speed_limit").Value);
        }

        [Fact]
        public void LinearProjectIsNotLoadableIntoARotarySystemAndADamagedOneIsNotValid()
        {
            string file = Harness.TempFile();
            // Millimeter units differ from the harness's default settings, so the file validates
            // but cannot be loaded here.
            this.Parameters.GetParameter<PosUnitsEnum>(KnownCommunicationObjectNames.PositionUnit).Value = PosUnitsEnum.Millimeter;
            this.Parameters.GetParameter<VelUnitsEnum>(KnownCommunicationObjectNames.VelocityUnit).Value = VelUnitsEnum.MillimeterPerSecond;
            this.Parameters.GetParameter<AccUnitsEnum>(KnownCommunicationObjectNames.AccelerationUnit).Value = AccUnitsEnum.MillimeterPerSecondSquared;
            this.Parameters.Save(file, "alice", "linear");

            Assert.True(this.Parameters.IsValidProjectFile(file).IsValid);
            Assert.False(this.Parameters.IsProjectLoadable(file));

            // Altering any saved text, here the user name, invalidates the file.
            // IsValidProjectFile returns the DocumentException, while Load throws it.
            File.WriteAllText(file, File.ReadAllText(file).Replace("alice", "mallory"));
            IFileValidationResult damaged = this.Parameters.IsValidProjectFile(file);
            Assert.False(damaged.IsValid);
            Assert.IsType<DocumentException>(damaged.Error);
            Assert.False(this.Parameters.IsProjectLoadable(file));
            Assert.Throws<DocumentException>(() => this.Parameters.Load(file));
        }

        [Fact]
        public void ProjectLackingOrNamingAnUnknownParameterIsRefusedAndChangesNothing()
        {
            string file = Harness.TempFile();
            IParameter<decimal> speed = this.Parameters.GetParameter<decimal>("sls_speed_limit");
            speed.Value = 100m;
            this.Parameters.Save(file, "alice", "first");
            speed.Value = 200m;

            // The saved file is reopened and resaved as two variants, one without brk_enable and
            // one with an extra unknown store. Revision 7 lets the later assertions show that
            // nothing from a refused file was taken over.
            ProjectDocument document = new ProjectDocumentManager().OpenDocument(file);
            ParameterStore[] stores = document.Parameters;
            document.Revision = 7;
            string lacking = Harness.TempFile();
            document.Parameters = stores.Where(store => store.Name != "brk_enable").ToArray();
            document.Save(lacking);
            string unknown = Harness.TempFile();
            document.Parameters = stores.Append(new ParameterStore { Name = "no_such_object", DeviceValue = "00" }).ToArray();
            document.Save(unknown);

            // Both loads are refused with the offending name. Afterwards the speed is still the
            // unsaved 200, the revision is 1 and the history holds one checkpoint.
            Assert.Equal("brk_enable", Assert.Throws<MissingParameterException>(() => this.Parameters.Load(lacking)).ObjectName);
            Assert.Equal("no_such_object", Assert.Throws<UnknownParameterException>(() => this.Parameters.Load(unknown)).ObjectName);
            Assert.False(this.Parameters.IsProjectLoadable(lacking));
            Assert.False(this.Parameters.IsProjectLoadable(unknown));
            Assert.Equal(200m, speed.Value);
            Assert.Equal(1u, this.Parameters.Revision);
            Assert.Single(this.Parameters.History);
        }

        [Fact]
        public void NewProjectFollowsTheBaseUnitManagersSystemOfUnits()
        {
            // This Harness is built on linear settings, and New follows the base unit manager, so
            // saving and loading within it needs no conversion.
            var linear = new SystemOfUnitsSettings { PositionUnit = PosUnitsEnum.Millimeter, VelocityUnit = VelUnitsEnum.MillimeterPerSecond, AccelerationUnit = AccUnitsEnum.MillimeterPerSecondSquared };
            IParameterManager parameters = new Harness(linear).Parameters;
            parameters.New();
            string file = Harness.TempFile();
            parameters.Save(file, "alice", "linear");

            Assert.True(parameters.SystemOfUnitsSettings == linear);
            Assert.False(parameters.Load(file).Converted);
        }

        [Fact]
        public void SafeParameterSetIsImportedAndCompared()
        {
            string file = Harness.TempFile();
            this.harness.Open();
            this.harness.Access.WriteParameter<decimal>(2, 1, 100m);
            // Component 1, object 0x0C is written with 4, which the set file then reports as
            // PositionDecimalPlaces.
            this.harness.Access.WriteParameter<uint>(1, 0x0C, 4u);
            this.harness.Access.SaveParameters(file, null);

            Assert.True(this.Parameters.IsValidSafeParameterSetFile(file).IsValid);
            // The set carries its system of units, readable before import. The import then takes
            // over both the values and those settings.
            Assert.Equal(4u, this.Parameters.GetSystemOfUnitsSettingsOfSafeParameterSetFile(file).PositionDecimalPlaces);
            this.Parameters.ImportSafeParameterSet(file);
            Assert.Equal(100m, this.Parameters.GetParameter<decimal>("sls_speed_limit").Value);
            Assert.Equal(4u, this.Parameters.SystemOfUnitsSettings.PositionDecimalPlaces);

            string other = Harness.TempFile();
            // Both files come from the same device, so brk_enable at 2,5 switched to true is the
            // only difference, and Value2 is the second file's value.
            this.harness.Access.WriteParameter<bool>(2, 5, true);
            this.harness.Access.SaveParameters(other, null);
            IParameterCompareResult[] results = this.Parameters.CompareSafeParameterSets(file, other);

            Assert.Equal(20, results.Length);
            IParameterCompareResult different = Assert.Single(results, result => result.IsDifferent);
            Assert.Equal("brk_enable", different.Name);
            Assert.True(((ParameterCompareResult<bool>)different).Value2);
        }

        [Fact]
        public void SafeParameterSetWithAMissingOrUnknownParameterIsNotImported()
        {
            SafeParameterSetDocumentV4 document = NewSafeParameterSet(this.harness.CommunicationObjects.GetCommunicationObjectByName("sls_speed_limit"));
            string file = Harness.TempFile();
            document.Save(file);

            // A set holding only sls_speed_limit fails on the first missing parameter,
            // enc_st_unit_x_var, and the speed keeps its default 256.
            Assert.Equal("enc_st_unit_x_var", Assert.Throws<MissingParameterException>(() => this.Parameters.ImportSafeParameterSet(file)).ObjectName);
            Assert.Equal(256m, this.Parameters.GetParameter<decimal>("sls_speed_limit").Value);

            // Built from a raw XML node, because no communication object exists for this name.
            var node = new XmlDocument().CreateElement("SafeParameter");
            node.SetAttribute("ModuleNumber", "0x09");
            node.SetAttribute("ObjectNumber", "0x09");
            node.SetAttribute("ObjectName", "no_such_object");
            node.SetAttribute("Value", "0x00");
            document.SafeParameters = new[] { new SafeParameterData(node) };
            document.Save(file);
            Assert.Equal("no_such_object", Assert.Throws<UnknownParameterException>(() => this.Parameters.ImportSafeParameterSet(file)).ObjectName);

            // A root with nothing inside fails validation, and the error keeps the underlying
            // cause as InnerException.
            File.WriteAllText(file, "<SafeParameterSet Version=\"4\" />");
            IFileValidationResult damaged = this.Parameters.IsValidSafeParameterSetFile(file);
            Assert.False(damaged.IsValid);
            Assert.NotNull(damaged.Error.InnerException);
        }

        [Fact]
        public void FormattedValuesAreVerifiedAgainstTheirOriginal()
        {
            CultureInfo culture = CultureInfo.InvariantCulture;
            IParameter<uint> divisor = this.Parameters.GetParameter<uint>(KnownCommunicationObjectNames.GearRatioDenominator);
            IParameter<decimal> speed = this.Parameters.GetParameter<decimal>("sls_speed_limit");
            IParameter<int> numerator = this.Parameters.GetParameter<int>(KnownCommunicationObjectNames.GearRatioNumerator);

            // Each call checks that the text parses back to the given value in the culture. A
            // mismatch or a failed parse comes back as WrongValueTransformationException, with the
            // parse exception inside when there is one.
            divisor.VerifyValueTransformation("42", 42u, culture);
            // With two decimal places 2.345 must appear as 2.35, and 2.34, which rounding half to
            // even would give, is refused.
            speed.VerifyValueTransformation("2.35", 2.345m, 2, culture);
            numerator.VerifyValueTransformation("-7", -7, culture);

            Assert.Throws<WrongValueTransformationException>(() => divisor.VerifyValueTransformation("43", 42u, culture));
            // "1,000" is not an invariant-culture integer, so the FormatException is wrapped.
            Assert.IsType<FormatException>(Assert.Throws<WrongValueTransformationException>(() => divisor.VerifyValueTransformation("1,000", 1000u, culture)).InnerException);
            // -1 does not fit a uint, so the OverflowException is wrapped.
            Assert.IsType<OverflowException>(Assert.Throws<WrongValueTransformationException>(() => divisor.VerifyValueTransformation("-1", 1u, culture)).InnerException);
            Assert.Throws<WrongValueTransformationException>(() => speed.VerifyValueTransformation("2.34", 2.345m, 2, culture));
            // Null text ends in a wrapped ArgumentNullException.
            Assert.IsType<ArgumentNullException>(Assert.Throws<WrongValueTransformationException>(() => numerator.VerifyValueTransformation(null, 0, culture)).InnerException);
        }

        /// <summary>
        /// Builds a set with a single parameter, so any import fails on the first parameter it
        /// lacks.
        /// </summary>
        private static SafeParameterSetDocumentV4 NewSafeParameterSet(ICommunicationObject communicationObject)
        {
            return new SafeParameterSetDocumentV4
            {
                ValidationCode = 1,
                ReferencedPreConfig = "guid",
                ParameterVersion = "1.2",
                SerialNumberMotorController = "4711",
                SerialNumberSafetyModule = "SM12",
                SafeParameters = new[] { new SafeParameterData(communicationObject) { Value = "00000064" } }
            };
        }
    }
}
