/*
 * Builds one parameter object per communication object, with its generic display and device types
 * taken from the object's base unit, and keeps them in a list for order and a dictionary for
 * lookup by name. The rest of the class moves values between these parameters and files.
 * OpenProject checks a project file before Load changes anything, and Save writes the next
 * revision with a checkpoint. Safe parameter set files are imported, compared or only read for
 * their system of units. The system of units is read from fourteen unit parameters by
 * CreateSystemOfUnitsSettings, through a function that supplies each device value, and written
 * back by SetSystemOfUnitsSettings; Load and New both leave those parameters in the base unit
 * manager's system.
 */
namespace SafetyTool.Parameters
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    using SafetyTool.BaseUnits;
    using SafetyTool.BaseUnits.DataTypes;
    using SafetyTool.BaseUnits.SystemOfUnits;
    using SafetyTool.CommunicationObjects;
    using SafetyTool.Documents;
    using SafetyTool.Documents.Xml;
    using SafetyTool.Parameters.Project;
    using SafetyTool.Parameters.SafeParameterSet;

    /// <summary>
    /// Holds one parameter per communication object of the device, with the project's revision and
    /// history, and reads and writes project and safe parameter set files.
    /// </summary>
    internal sealed class ParameterManager : IParameterManager
    {
        private readonly IBaseUnitManager baseUnitManager;
        private readonly ICommunicationObjectManager communicationObjectManager;

        /// <summary>
        /// The parameters in the order of the communication objects, and the same keyed by name.
        /// </summary>
        private readonly List<ParameterBase> parameters = new List<ParameterBase>();
        private readonly Dictionary<string, ParameterBase> parametersByName = new Dictionary<string, ParameterBase>();

        internal ParameterManager(IBaseUnitManager baseUnitManager, ICommunicationObjectManager communicationObjectManager)
        {
            if (baseUnitManager == null)
            {
                throw new ArgumentNullException("baseUnitManager");
            }

            if (communicationObjectManager == null)
            {
                throw new ArgumentNullException("communicationObjectManager");
            }

            this.baseUnitManager = baseUnitManager;
            this.communicationObjectManager = communicationObjectManager;

            foreach (ICommunicationObject communicationObject in communicationObjectManager.GetCommunicationObjects())
            {
                // The cast throws InvalidCastException for any ICommunicationObject that is not a
                // CommunicationObject, and an unknown base unit throws from GetBaseUnit.
                ParameterBase parameter = CreateParameter((CommunicationObject)communicationObject, baseUnitManager.GetBaseUnit(communicationObject.BaseUnit));
                this.parameters.Add(parameter);
                // Add throws ArgumentException if two parameters share a name, so names are unique
                // in the dictionary.
                this.parametersByName.Add(parameter.Name, parameter);
            }

            // A fresh manager is therefore in exactly the state that New gives: defaults, the base
            // unit manager's system of units, revision 0 and an empty history.
            this.New();
        }

        /// <summary>
        /// Counts saves: 0 after New, the file's value after Load, and one more after each Save.
        /// </summary>
        public uint Revision { get; private set; }

        /// <summary>
        /// Never null after construction, because New, Load and Save each assign an array.
        /// </summary>
        public Checkpoint[] History { get; private set; }

        public SystemOfUnitsSettings SystemOfUnitsSettings
        {
            // Computed again on every read from the parameters' current device values, each
            // converted back to its display value.
            get { return this.CreateSystemOfUnitsSettings(name => this.parametersByName[name].Store().DeviceValue); }
        }

        public IParameter<T> GetParameter<T>(byte moduleNumber, byte objectNumber) where T : struct
        {
            // An unknown module and object pair throws ArgumentException from the communication
            // object manager before any parameter is looked up.
            return this.GetParameter<T>(this.communicationObjectManager.GetCommunicationObjectById(moduleNumber, objectNumber).ObjectName);
        }

        public IParameter<T> GetParameter<T>(string objectName) where T : struct
        {
            // Going through the communication object manager first makes an unknown name fail with
            // its ArgumentException that names the object, rather than with a KeyNotFoundException
            // from the dictionary.
            ParameterBase parameter = this.parametersByName[this.communicationObjectManager.GetCommunicationObjectByName(objectName).ObjectName];
            try
            {
                // A parameter that doesn't implement IParameter<T> makes this cast throw, and the
                // catch rethrows it as InvalidDataTypeException naming T and the parameter.
                return (IParameter<T>)parameter;
            }
            catch (InvalidCastException invalidCastException)
            {
                throw new InvalidDataTypeException(string.Format(CultureInfo.InvariantCulture, "The specified typeparameter {0} is invalid for the parameter {1}.", typeof(T), objectName), invalidCastException);
            }
        }

        /// <summary>
        /// A file counts as valid when the document manager opens it; unlike IsProjectLoadable, its
        /// parameters aren't compared with the manager's.
        /// </summary>
        public IFileValidationResult IsValidProjectFile(string filename)
        {
            return IsValidFile(new ProjectDocumentManager(), filename);
        }

        public IFileValidationResult IsValidSafeParameterSetFile(string filename)
        {
            return IsValidFile(new SafeParameterSetDocumentManager(), filename);
        }

        public bool IsProjectLoadable(string filename)
        {
            try
            {
                // Loadable means the file opens, holds exactly the manager's parameters, and its
                // system of units converts to the base unit manager's. Only the three exception
                // types below give false; any other exception propagates.
                return this.GetSystemOfUnitsSettingsOfProject(this.OpenProject(filename)).AreParametersConvertible(this.baseUnitManager.SystemOfUnitsSettings);
            }
            catch (DocumentException)
            {
                return false;
            }
            catch (UnknownParameterException)
            {
                return false;
            }
            catch (MissingParameterException)
            {
                return false;
            }
        }

        /// <summary>
        /// Device values are the drive's own values, so they are taken as the file holds them. When
        /// the file's system of units differs from the base unit manager's, the unit parameters take
        /// the base unit manager's system. A file that lacks a parameter or names an unknown one is
        /// refused before anything changes.
        /// </summary>
        public LoadResult Load(string filename)
        {
            // OpenProject refuses unknown and missing parameters first, so the loop below never
            // meets a name that is not in the dictionary and never stops halfway.
            ProjectDocument document = this.OpenProject(filename);
            foreach (ParameterStore.ParameterStore store in document.Parameters)
            {
                // Each parameter takes its stored value as it is, so until the conversion below
                // the unit parameters hold the file's system of units.
                this.parametersByName[store.Name].Load(store);
            }

            this.Revision = document.Revision;
            // A file without history gives an empty array, which Save needs because new
            // List<Checkpoint>(null) throws.
            this.History = document.History ?? new Checkpoint[0];

            // The unit parameters have just been loaded, so the settings read here are the file's
            // own; the comparison below treats them as the original settings.
            var result = new LoadResult(this.SystemOfUnitsSettings);
            SystemOfUnitsSettings systemOfUnitsSettings = this.baseUnitManager.SystemOfUnitsSettings;
            // When the two systems differ, only the fourteen unit parameters are set to the base
            // unit manager's values and Converted is set. All other parameters keep the file's
            // device values.
            if (result.OriginalSystemOfUnitsSettings != systemOfUnitsSettings)
            {
                this.SetSystemOfUnitsSettings(systemOfUnitsSettings);
                result.Converted = true;
            }

            return result;
        }

        /// <summary>
        /// Saves the parameters as the next revision, with a checkpoint for it in the history.
        /// </summary>
        public void Save(string filename, string user, string description)
        {
            // Revision and History change only after the file has been written, so a failing Save
            // leaves them as they were. At revision 3 the file and its new checkpoint carry 4, and
            // Revision becomes 4 only after document.Save returns.
            uint revision = this.Revision + 1;
            var history = new List<Checkpoint>(this.History);
            history.Add(new Checkpoint { Revision = revision, User = user, Description = description, Time = DateTime.Now });

            // The parameter version's default, not its current value, goes into the file as a
            // Main.Sub version string, so Main 2 and Sub 1 give "2.1".
            Revision parameterVersion = this.GetParameter<Revision>(KnownCommunicationObjectNames.ParameterVersion).Default;
            var document = new ProjectDocumentV8
            {
                Revision = revision,
                History = history.ToArray(),
                ParameterVersion = new Version(parameterVersion.Main, parameterVersion.Sub).ToString(),
                ReferencedPreConfig = this.communicationObjectManager.PreConfigGuid,
                Parameters = this.parameters.ConvertAll(parameter => parameter.Store()).ToArray()
            };
            document.Save(filename);

            this.Revision = revision;
            // The manager keeps the same history array that went into the file.
            this.History = document.History;
        }

        /// <summary>
        /// Resets the parameters to their defaults, with the unit parameters in the base unit
        /// manager's system, as <see cref="Load"/> leaves them.
        /// </summary>
        public void New()
        {
            // Every parameter returns to its default first; SetSystemOfUnitsSettings then
            // overwrites the fourteen unit parameters, so their own defaults never remain.
            foreach (ParameterBase parameter in this.parameters)
            {
                parameter.Reset();
            }

            this.SetSystemOfUnitsSettings(this.baseUnitManager.SystemOfUnitsSettings);

            this.Revision = 0;
            this.History = new Checkpoint[0];
        }

        /// <summary>
        /// Takes the value of every parameter that a safe parameter set holds (the writeable ones)
        /// from the file; nothing changes unless all of them are found.
        /// </summary>
        public void ImportSafeParameterSet(string filename)
        {
            // Errors from opening the file propagate as they are, unlike in
            // IsValidSafeParameterSetFile, which catches DocumentException.
            SafeParameterSetDocument document = new SafeParameterSetDocumentManager().OpenDocument(filename);
            foreach (SafeParameterData data in document.SafeParameters)
            {
                // Every name in the file must be a parameter of the manager; an unknown name
                // throws before any value changes.
                if (!this.parametersByName.ContainsKey(data.ObjectName))
                {
                    throw new UnknownParameterException(data.ObjectName);
                }
            }

            // Values are gathered in a first pass and set in a second, so a writeable parameter
            // that the file lacks stops the import in the first pass, before any parameter
            // changes.
            var values = new Dictionary<ParameterBase, string>();
            foreach (ParameterBase parameter in this.parameters)
            {
                // Only writeable parameters are imported; read-only ones and objects that are not
                // parameters keep their values even when the file holds them.
                if (parameter.CommunicationObject.IsParameter && parameter.CommunicationObject.IsWriteable)
                {
                    values.Add(parameter, document.GetParameterByName(parameter.Name).Value);
                }
            }

            foreach (KeyValuePair<ParameterBase, string> value in values)
            {
                value.Key.SetDeviceValue(value.Value);
            }
        }

        public SystemOfUnitsSettings GetSystemOfUnitsSettingsOfProjectFile(string filename)
        {
            // This skips OpenProject, unlike Load, so a file with extra unknown parameters still
            // gives its settings; only a missing unit parameter fails.
            return this.GetSystemOfUnitsSettingsOfProject(new ProjectDocumentManager().OpenDocument(filename));
        }

        public SystemOfUnitsSettings GetSystemOfUnitsSettingsOfSafeParameterSetFile(string filename)
        {
            SafeParameterSetDocument document = new SafeParameterSetDocumentManager().OpenDocument(filename);
            // The settings come straight from the file's values, with no check that the file holds
            // all the manager's parameters.
            return this.CreateSystemOfUnitsSettings(name => document.GetParameterByName(name).Value);
        }

        /// <summary>
        /// Compares the parameters that both files hold, in the order of the communication objects.
        /// </summary>
        public IParameterCompareResult[] CompareSafeParameterSets(string filename1, string filename2)
        {
            var documentManager = new SafeParameterSetDocumentManager();
            SafeParameterSetDocument document1 = documentManager.OpenDocument(filename1);
            SafeParameterSetDocument document2 = documentManager.OpenDocument(filename2);

            var results = new List<IParameterCompareResult>();
            foreach (ParameterBase parameter in this.parameters)
            {
                // Array.Find gives null when a file lacks the name. A parameter that only one file
                // holds, or neither, is left out of the result, and names in the files that the
                // manager doesn't know are never looked at.
                SafeParameterData data1 = Array.Find(document1.SafeParameters, data => data.ObjectName == parameter.Name);
                SafeParameterData data2 = Array.Find(document2.SafeParameters, data => data.ObjectName == parameter.Name);
                if (data1 != null && data2 != null)
                {
                    results.Add(parameter.CompareDeviceValues(data1.Value, data2.Value));
                }
            }

            return results.ToArray();
        }

        /// <summary>
        /// A file is valid when its document manager opens it.
        /// </summary>
        private static IFileValidationResult IsValidFile<TDocument>(DocumentManager<string, TDocument> documentManager, string filename) where TDocument : SignedXmlDocument
        {
            try
            {
                // Only DocumentException counts as invalid; an exception of any other type
                // propagates instead of giving an invalid result.
                documentManager.OpenDocument(filename);
                return new FileValidationResult(true, null);
            }
            catch (DocumentException exception)
            {
                return new FileValidationResult(false, exception);
            }
        }

        /// <summary>
        /// Creates the parameter whose display and device types are those of the base unit.
        /// </summary>
        private static ParameterBase CreateParameter(CommunicationObject communicationObject, IBaseUnit baseUnit)
        {
            Type baseUnitType = baseUnit.GetType();
            // Walks up from the concrete base unit class to the closed BaseUnit<,> it derives
            // from, so a unit class deriving from BaseUnit<decimal, int> gives the arguments
            // decimal and int. A class not derived from BaseUnit<,> reaches object, whose BaseType
            // is null, and the loop then throws NullReferenceException.
            while (!(baseUnitType.IsGenericType && baseUnitType.GetGenericTypeDefinition() == typeof(BaseUnit<,>)))
            {
                baseUnitType = baseUnitType.BaseType;
            }

            // The same two type arguments close Parameter<,>, so a parameter's display and device
            // types always match those of its base unit, for example Parameter<decimal, int>.
            Type parameterType = typeof(Parameter<,>).MakeGenericType(baseUnitType.GetGenericArguments());
            // Activator picks the constructor that takes the communication object and the base
            // unit, and throws MissingMethodException when there is none.
            return (ParameterBase)Activator.CreateInstance(parameterType, new object[] { communicationObject, baseUnit });
        }

        /// <summary>
        /// Opens a project file and checks that it holds every parameter of the manager and no other.
        /// </summary>
        private ProjectDocument OpenProject(string filename)
        {
            ProjectDocument document = new ProjectDocumentManager().OpenDocument(filename);
            // A file without a parameter section counts as empty, so it fails below with
            // MissingParameterException rather than a null reference.
            document.Parameters = document.Parameters ?? new ParameterStore.ParameterStore[0];
            foreach (ParameterStore.ParameterStore store in document.Parameters)
            {
                if (!this.parametersByName.ContainsKey(store.Name))
                {
                    throw new UnknownParameterException(store.Name);
                }
            }

            // This is the reverse check: each of the manager's parameters must appear in the file.
            // Each lookup scans the whole array.
            foreach (ParameterBase parameter in this.parameters)
            {
                if (!Array.Exists(document.Parameters, store => store.Name == parameter.Name))
                {
                    throw new MissingParameterException(parameter.Name);
                }
            }

            return document;
        }

        /// <summary>
        /// Builds the system of units that the unit parameters of a project give.
        /// </summary>
        private SystemOfUnitsSettings GetSystemOfUnitsSettingsOfProject(ProjectDocument document)
        {
            return this.CreateSystemOfUnitsSettings(name =>
            {
                // GetSystemOfUnitsSettingsOfProjectFile passes a document that OpenProject hasn't
                // checked, so a missing unit parameter is reported here as
                // MissingParameterException.
                ParameterStore.ParameterStore store = Array.Find(document.Parameters, candidate => candidate.Name == name);
                if (store == null)
                {
                    throw new MissingParameterException(name);
                }

                return store.DeviceValue;
            });
        }

        /// <summary>
        /// Converts the device value of the given unit parameter to its display value.
        /// </summary>
        private T GetDisplayValue<T>(string objectName, Func<string, string> getDeviceValue) where T : struct
        {
            ICommunicationObject communicationObject = this.communicationObjectManager.GetCommunicationObjectByName(objectName);
            // A T that is not the base unit's display type makes this cast throw
            // InvalidCastException, not InvalidDataTypeException.
            var baseUnit = (IBaseUnitValueConverter<T>)this.baseUnitManager.GetBaseUnit(communicationObject.BaseUnit);
            // The device value is the protocol's message text, and the base unit converts it into
            // the display value.
            return baseUnit.ConvertMessageToDisplayValue(getDeviceValue(objectName));
        }

        /// <summary>
        /// Builds the system of units that the unit parameters give, with their device values taken
        /// from <paramref name="getDeviceValue"/>.
        /// </summary>
        private SystemOfUnitsSettings CreateSystemOfUnitsSettings(Func<string, string> getDeviceValue)
        {
            // The fourteen unit parameters are read in this order, so the first one that
            // getDeviceValue can't supply stops the build with that function's exception.
            return new SystemOfUnitsSettings
            {
                PositionUnit = this.GetDisplayValue<PosUnitsEnum>(KnownCommunicationObjectNames.PositionUnit, getDeviceValue),
                VelocityUnit = this.GetDisplayValue<VelUnitsEnum>(KnownCommunicationObjectNames.VelocityUnit, getDeviceValue),
                AccelerationUnit = this.GetDisplayValue<AccUnitsEnum>(KnownCommunicationObjectNames.AccelerationUnit, getDeviceValue),
                FeedConstantNumerator = this.GetDisplayValue<int>(KnownCommunicationObjectNames.FeedConstantNumerator, getDeviceValue),
                FeedConstantDenominator = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.FeedConstantDenominator, getDeviceValue),
                GearRatioNumerator = this.GetDisplayValue<int>(KnownCommunicationObjectNames.GearRatioNumerator, getDeviceValue),
                GearRatioDenominator = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.GearRatioDenominator, getDeviceValue),
                UserDefinedVelocityTimeConstantNumerator = this.GetDisplayValue<int>(KnownCommunicationObjectNames.UserDefinedVelocityTimeConstantNumerator, getDeviceValue),
                UserDefinedVelocityTimeConstantDenominator = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.UserDefinedVelocityTimeConstantDenominator, getDeviceValue),
                UserDefinedAccelerationTimeConstantNumerator = this.GetDisplayValue<int>(KnownCommunicationObjectNames.UserDefinedAccelerationTimeConstantNumerator, getDeviceValue),
                UserDefinedAccelerationTimeConstantDenominator = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.UserDefinedAccelerationTimeConstantDenominator, getDeviceValue),
                PositionDecimalPlaces = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.PositionDecimalPlaces, getDeviceValue),
                VelocityDecimalPlaces = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.VelocityDecimalPlaces, getDeviceValue),
                AccelerationDecimalPlaces = this.GetDisplayValue<uint>(KnownCommunicationObjectNames.AccelerationDecimalPlaces, getDeviceValue)
            };
        }

        /// <summary>
        /// Sets the unit parameters to the given system of units.
        /// </summary>
        private void SetSystemOfUnitsSettings(SystemOfUnitsSettings systemOfUnitsSettings)
        {
            // Each value is set in display units through GetParameter<T>, so a wrong T throws
            // InvalidDataTypeException; the types are the same as those
            // CreateSystemOfUnitsSettings reads.
            this.GetParameter<PosUnitsEnum>(KnownCommunicationObjectNames.PositionUnit).Value = systemOfUnitsSettings.PositionUnit;
            this.GetParameter<VelUnitsEnum>(KnownCommunicationObjectNames.VelocityUnit).Value = systemOfUnitsSettings.VelocityUnit;
            this.GetParameter<AccUnitsEnum>(KnownCommunicationObjectNames.AccelerationUnit).Value = systemOfUnitsSettings.AccelerationUnit;
            this.GetParameter<int>(KnownCommunicationObjectNames.FeedConstantNumerator).Value = systemOfUnitsSettings.FeedConstantNumerator;
            this.GetParameter<uint>(KnownCommunicationObjectNames.FeedConstantDenominator).Value = systemOfUnitsSettings.FeedConstantDenominator;
            this.GetParameter<int>(KnownCommunicationObjectNames.GearRatioNumerator).Value = systemOfUnitsSettings.GearRatioNumerator;
            this.GetParameter<uint>(KnownCommunicationObjectNames.GearRatioDenominator).Value = systemOfUnitsSettings.GearRatioDenominator;
            this.GetParameter<int>(KnownCommunicationObjectNames.UserDefinedVelocityTimeConstantNumerator).Value = systemOfUnitsSettings.UserDefinedVelocityTimeConstantNumerator;
            this.GetParameter<uint>(KnownCommunicationObjectNames.UserDefinedVelocityTimeConstantDenominator).Value = systemOfUnitsSettings.UserDefinedVelocityTimeConstantDenominator;
            this.GetParameter<int>(KnownCommunicationObjectNames.UserDefinedAccelerationTimeConstantNumerator).Value = systemOfUnitsSettings.UserDefinedAccelerationTimeConstantNumerator;
            this.GetParameter<uint>(KnownCommunicationObjectNames.UserDefinedAccelerationTimeConstantDenominator).Value = systemOfUnitsSettings.UserDefinedAccelerationTimeConstantDenominator;
            this.GetParameter<uint>(KnownCommunicationObjectNames.PositionDecimalPlaces).Value = systemOfUnitsSettings.PositionDecimalPlaces;
            this.GetParameter<uint>(KnownCommunicationObjectNames.VelocityDecimalPlaces).Value = systemOfUnitsSettings.VelocityDecimalPlaces;
            this.GetParameter<uint>(KnownCommunicationObjectNames.AccelerationDecimalPlaces).Value = systemOfUnitsSettings.AccelerationDecimalPlaces;
        }
    }
}
