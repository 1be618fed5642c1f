/*
 * Checks the communication object manager built from the preconfig shipped with the library.
 * Lookups by component and object number and lookups by name must return the same instance.
 * Unknown keys must throw ArgumentException naming the requested key. A factory given a base unit
 * manager that knows no unit must wrap that lookup failure in an InitializationException.
 */
using System;
using System.Linq;
using SafetyTool.BaseUnits;
using SafetyTool.BaseUnits.SystemOfUnits;
using SafetyTool.CommunicationObjects;
using Xunit;

namespace SafetyTool.Tests
{
    /// <summary>
    /// Communication objects, from the preconfig shipped with the library.
    /// </summary>
    public class CommunicationObjectsTests
    {
        /// <summary>
        /// Each xUnit test runs on a new class instance, so every test gets a manager from its own
        /// Harness.
        /// </summary>
        private readonly ICommunicationObjectManager manager = new Harness().CommunicationObjects;

        [Fact]
        public void ManagerFindsTheShippedObjectsByNumberAndByName()
        {
            ICommunicationObject stopTime = this.manager.GetCommunicationObjectById(2, 2);

            Assert.Same(stopTime, this.manager.GetCommunicationObjectByName("ss1_stop_time"));
            Assert.Equal("b04d82ae-f65f-4f14-8827-de2279d9b708", this.manager.PreConfigGuid);
            // Identifiers join component and object number as two digits each, so the first four
            // follow the shipped order 0001, 0002, 0003, 0101.
            Assert.Equal(new[] { "0001", "0002", "0003", "0101" }, this.manager.GetCommunicationObjects().Take(4).Select(o => o.Identifier));
            Assert.Contains(this.manager.GetCommunicationObjects(), o => o.ObjectName == KnownCommunicationObjectNames.AccelerationDecimalPlaces);
        }

        [Fact]
        public void BaseObjectsAreFoundByNumberAndByName()
        {
            IBaseCommunicationObject serial = this.manager.GetBaseCommunicationObjectByName(KnownBaseCommunicationObjectNames.DeviceSerialNumber);

            // The base object's own numbers lead back to the same instance, so both lookups agree.
            Assert.Same(serial, this.manager.GetBaseCommunicationObjectById(serial.ComponentNumber, serial.ObjectNumber));
        }

        [Fact]
        public void UnknownObjectsThrowNamingThem()
        {
            Assert.Contains("no_such_object", Assert.Throws<ArgumentException>(() => this.manager.GetCommunicationObjectByName("no_such_object")).Message);
            // For component 9 and object 9 the message carries 0909, the same form as Identifier.
            Assert.Contains("0909", Assert.Throws<ArgumentException>(() => this.manager.GetCommunicationObjectById(9, 9)).Message);
            Assert.Throws<ArgumentException>(() => this.manager.GetBaseCommunicationObjectByName("no_such_object"));
        }

        [Fact]
        public void PreConfigNamingAnUnknownUnitFails()
        {
            // The factory resolves preconfig units while it builds, so NoUnits makes construction
            // fail, and the ArgumentException from GetBaseUnit must be kept as InnerException.
            var exception = Assert.Throws<InitializationException>(() => new CommunicationObjectManagerFactory().CreateCommunicationObjectManager(new NoUnits()));

            Assert.IsType<ArgumentException>(exception.InnerException);
        }

        /// <summary>
        /// A base unit manager that knows no unit.
        /// </summary>
        private sealed class NoUnits : IBaseUnitManager
        {
            /// <summary>
            /// Returns a new default settings object on every read, not a shared one.
            /// </summary>
            public SystemOfUnitsSettings SystemOfUnitsSettings => new SystemOfUnitsSettings();

            public IBaseUnit GetBaseUnit(string name)
            {
                // Every lookup fails whatever the name, so the first unit the preconfig asks for
                // stops the factory.
                throw new ArgumentException("Unknown unit " + name, "name");
            }
        }
    }
}
