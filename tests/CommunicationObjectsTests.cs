using System;
using System.IO;
using System.Linq;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.CommunicationObjects;
using SafetyTool.CommunicationObjects.PreConfig;
using SafetyTool.Documents;
using Xunit;

namespace SafetyTool.Tests
{
    /// <summary>
    /// 003 communication objects: job 14, from the preconfig shipped with the library.
    /// </summary>
    public class CommunicationObjectsTests
    {
        private readonly ICommunicationObjectManager manager = new Harness().CommunicationObjects;

        [Fact]
        public void ManagerFindsTheShippedObjectsByNumberAndByName()
        {
            ICommunicationObject stopTime = this.manager.GetCommunicationObjectById(2, 2);

            Assert.Same(stopTime, this.manager.GetCommunicationObjectByName("ss1_stop_time"));
            Assert.Equal("0202", stopTime.Identifier);
            Assert.Equal("ST_U_TIME", stopTime.BaseUnit);
            Assert.True(stopTime.IsWriteable);
            Assert.True(stopTime.IsParameter);
            Assert.Equal(10000, stopTime.InternalQuantification.Denominator);

            ICommunicationObject version = this.manager.GetCommunicationObjectByName(KnownCommunicationObjectNames.ParameterVersion);
            Assert.False(version.IsWriteable);
            Assert.False(version.IsParameter);
            Assert.Equal(1, version.InternalQuantification.Numerator);
            Assert.Equal(1, version.InternalQuantification.Denominator);

            ICommunicationObject command = this.manager.GetCommunicationObjectById(0, 2);
            Assert.Equal("ST_U_CMD", command.BaseUnit);
            Assert.True(command.IsWriteable);
            Assert.False(command.IsParameter);

            Assert.Equal("b04d82ae-f65f-4f14-8827-de2279d9b708", this.manager.PreConfigGuid);
            Assert.Equal(new[] { "0001", "0002", "0003", "0101" }, this.manager.GetCommunicationObjects().Take(4).Select(o => o.Identifier));
            Assert.Contains(this.manager.GetCommunicationObjects(), o => o.ObjectName == KnownCommunicationObjectNames.AccelerationDecimalPlaces);
        }

        [Fact]
        public void BaseObjectsAreFoundByNumberAndByName()
        {
            IBaseCommunicationObject serial = this.manager.GetBaseCommunicationObjectByName(KnownBaseCommunicationObjectNames.DeviceSerialNumber);

            Assert.Same(serial, this.manager.GetBaseCommunicationObjectById(serial.ComponentNumber, serial.ObjectNumber));
            Assert.Equal(0x2Au, ((IBaseParameterValueConverter<uint>)serial).ConvertValue("0000002A"));
            Assert.NotNull(this.manager.GetBaseCommunicationObjectByName(KnownBaseCommunicationObjectNames.Rs232Commando));
        }

        [Fact]
        public void UnknownObjectsThrowNamingThem()
        {
            Assert.Contains("no_such_object", Assert.Throws<ArgumentException>(() => this.manager.GetCommunicationObjectByName("no_such_object")).Message);
            Assert.Contains("0909", Assert.Throws<ArgumentException>(() => this.manager.GetCommunicationObjectById(9, 9)).Message);
            Assert.Throws<ArgumentException>(() => this.manager.GetBaseCommunicationObjectByName("no_such_object"));
        }

        [Fact]
        public void PreConfigWhoseSignatureNoLongerMatchesIsRefused()
        {
            string text;
            using (Stream stream = typeof(ICommunicationObject).Assembly.GetManifestResourceStream("SafetyTool.CommunicationObjects.PreConfig.PreConfig.xml"))
            using (var reader = new StreamReader(stream))
            {
                text = reader.ReadToEnd();
            }

            var copy = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text.Replace("Default=\"0x00100000\"", "Default=\"0x00C80000\"")));
            Assert.Throws<DocumentException>(() => new PreConfigDocumentTemplate().OpenDocument(copy));

            copy.Position = 0;
            IBaseUnitManager baseUnits = new BaseUnitManagerFactory().CreateBaseUnitManager(new SystemOfUnitsSettings());
            Assert.IsType<DocumentException>(Assert.Throws<InitializationException>(() => new CommunicationObjectManager(baseUnits, copy)).InnerException);
        }

        [Fact]
        public void PreConfigNamingAnUnknownUnitFails()
        {
            var exception = Assert.Throws<InitializationException>(() => new CommunicationObjectManagerFactory().CreateCommunicationObjectManager(new NoUnits()));

            Assert.IsType<ArgumentException>(exception.InnerException);
        }

        /// <summary>
        /// A base unit manager that knows no unit.
        /// </summary>
        private sealed class NoUnits : IBaseUnitManager
        {
            public SystemOfUnitsSettings SystemOfUnitsSettings => new SystemOfUnitsSettings();

            public IBaseUnit GetBaseUnit(string name)
            {
                throw new ArgumentException("Unknown unit " + name, "name");
            }
        }
    }
}
