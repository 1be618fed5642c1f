/*
 * Reads a preconfig document from a stream once, at construction, and indexes its communication
 * objects by module and object number and by name, and its base communication objects by component
 * and index and by name. Every failure while reading is wrapped into one InitializationException,
 * including a repeated key, an unknown base unit or an unsupported data type, so a manager either
 * holds the whole preconfig or is never created. After construction the lookups only read the
 * dictionaries. An unknown key or a null name gives an ArgumentException that names the object
 * being looked for.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using SafetyTool.BaseUnits;
using SafetyTool.CommunicationObjects.BaseParameter;
using SafetyTool.CommunicationObjects.PreConfig;

namespace SafetyTool.CommunicationObjects
{
    /// <summary>
    /// Holds the communication objects and base objects of the device, read from the preconfig
    /// document that ships inside the library.
    /// </summary>
    internal sealed class CommunicationObjectManager : ICommunicationObjectManager
    {
        /// <summary>
        /// Name of the embedded preconfig document.
        /// </summary>
        internal const string PreConfigResourceName = "SafetyTool.CommunicationObjects.PreConfig.PreConfig.xml";

        /// <summary>
        /// Keeps the communication objects in document order; GetCommunicationObjects hands out a
        /// new array each time, so callers can't change this list.
        /// </summary>
        private readonly List<ICommunicationObject> communicationObjects = new List<ICommunicationObject>();
        /// <summary>
        /// Keyed by GetKey(module number, object number); see GetKey for how the two numbers share
        /// one int.
        /// </summary>
        private readonly Dictionary<int, ICommunicationObject> communicationObjectsById = new Dictionary<int, ICommunicationObject>();
        private readonly Dictionary<string, ICommunicationObject> communicationObjectsByName = new Dictionary<string, ICommunicationObject>();
        /// <summary>
        /// Keyed by GetKey(component, index), the same packing as the communication objects but in
        /// a separate dictionary, so the two key spaces never collide.
        /// </summary>
        private readonly Dictionary<int, IBaseCommunicationObject> baseCommunicationObjectsById = new Dictionary<int, IBaseCommunicationObject>();
        private readonly Dictionary<string, IBaseCommunicationObject> baseCommunicationObjectsByName = new Dictionary<string, IBaseCommunicationObject>();

        /// <summary>
        /// Reads the preconfig from the given stream.
        /// </summary>
        /// <exception cref="InitializationException">The preconfig can't be read or names a unit the base unit manager doesn't know.</exception>
        internal CommunicationObjectManager(IBaseUnitManager baseUnitManager, Stream preConfig)
        {
            try
            {
                PreConfigDocument document = new PreConfigDocumentTemplate().OpenDocument(preConfig);
                this.PreConfigGuid = document.Guid;

                foreach (CommunicationObjectData data in document.CommunicationObjects)
                {
                    // Throws ArgumentException for a unit the manager doesn't know.
                    baseUnitManager.GetBaseUnit(data.BaseUnit);
                    var communicationObject = new CommunicationObject(data);
                    this.communicationObjects.Add(communicationObject);
                    // Dictionary.Add throws on a repeated key, so two entries with the same module
                    // and object number, or the same name, make the whole construction fail
                    // through the catch below.
                    this.communicationObjectsById.Add(GetKey(data.ModuleNumber, data.ObjectNumber), communicationObject);
                    this.communicationObjectsByName.Add(data.ObjectName, communicationObject);
                }

                foreach (BaseCommunicationObjectData data in document.BaseCommunicationObjects)
                {
                    // An unsupported data type throws NotSupportedException here, and the catch
                    // below turns it into an InitializationException as well.
                    IBaseCommunicationObject baseCommunicationObject = CreateBaseCommunicationObject(data);
                    this.baseCommunicationObjectsById.Add(GetKey(data.Component, data.Index), baseCommunicationObject);
                    this.baseCommunicationObjectsByName.Add(data.Name, baseCommunicationObject);
                }
            }
            catch (Exception exception)
            {
                // The caught exception is kept as the inner exception, so the actual cause stays
                // visible behind the general message.
                throw new InitializationException("The preconfig of the communication objects could not be read.", exception);
            }
        }

        public string PreConfigGuid { get; private set; }

        public ICommunicationObject GetCommunicationObjectById(byte moduleNumber, byte objectNumber)
        {
            // Both bytes are shown as two hex digits, so module 2 and object 1 appear as
            // "Communication object 0201".
            return Find(this.communicationObjectsById, GetKey(moduleNumber, objectNumber), string.Format(CultureInfo.InvariantCulture, "Communication object {0:X2}{1:X2}", moduleNumber, objectNumber));
        }

        public ICommunicationObject GetCommunicationObjectByName(string objectName)
        {
            return Find(this.communicationObjectsByName, objectName, "Communication object " + objectName);
        }

        public ICommunicationObject[] GetCommunicationObjects()
        {
            return this.communicationObjects.ToArray();
        }

        public IBaseCommunicationObject GetBaseCommunicationObjectById(byte componentNumber, ushort objectNumber)
        {
            // Here the component is decimal and the object number four hex digits, so component 1
            // and object 0x0010 appear as "Base communication object 1:0010".
            return Find(this.baseCommunicationObjectsById, GetKey(componentNumber, objectNumber), string.Format(CultureInfo.InvariantCulture, "Base communication object {0}:{1:X4}", componentNumber, objectNumber));
        }

        public IBaseCommunicationObject GetBaseCommunicationObjectByName(string objectName)
        {
            return Find(this.baseCommunicationObjectsByName, objectName, "Base communication object " + objectName);
        }

        /// <summary>
        /// Looks an object up; an unknown one throws an exception that names it.
        /// </summary>
        private static TObject Find<TKey, TObject>(Dictionary<TKey, TObject> objects, TKey key, string description)
        {
            TObject found;
            // The null check comes first because Dictionary.TryGetValue throws
            // ArgumentNullException on a null key; for the int keys it is always false.
            if (key == null || !objects.TryGetValue(key, out found))
            {
                throw new ArgumentException(description + " is not defined.");
            }

            return found;
        }

        private static int GetKey(byte number, ushort objectNumber)
        {
            // The first number takes bits 16 to 23 and the object number bits 0 to 15, so no two
            // pairs share a key; module 2 and object 1 give 0x00020001. A byte object number is
            // widened to ushort, so one key shape serves both dictionaries.
            return (number << 16) | objectNumber;
        }

        /// <summary>
        /// The entry's data type picks the type of the object's value.
        /// </summary>
        private static IBaseCommunicationObject CreateBaseCommunicationObject(BaseCommunicationObjectData data)
        {
            // The comparison is exact and case-sensitive, so any other text, "uint16" too, throws
            // NotSupportedException.
            switch (data.DataType)
            {
                case "UINT16":
                    return new BaseCommunicationObject<ushort>(data);
                case "UINT32":
                    return new BaseCommunicationObject<uint>(data);
                default:
                    throw new NotSupportedException(string.Format(CultureInfo.InvariantCulture, "Data type {0} of base communication object {1} is not supported.", data.DataType, data.Name));
            }
        }
    }
}
