// Stand-in for the safety module of the servo drive. There is no device on these machines, so this
// plain simulation answers the serial protocol that the message classes speak, from its own
// state. It is not the module's firmware: its objects, defaults and limits come from the library's
// own communication objects and parameters, handed in by the caller.
namespace SafetyTool.Stubs
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Text.RegularExpressions;
    using SafetyTool.BaseUnits;
    using SafetyTool.BaseUnits.DataTypes;
    using SafetyTool.Communication;
    using SafetyTool.CommunicationObjects;
    using SafetyTool.Parameters;

    /// <summary>
    /// A way in which the stand-in garbles an answer, so that the library's retries can be seen.
    /// </summary>
    public enum DeviceFault
    {
        /// <summary>The answer carries a wrong checksum.</summary>
        Checksum,

        /// <summary>The answer is not a frame at all.</summary>
        Format,

        /// <summary>The answer carries another package counter.</summary>
        PackageCounter,

        /// <summary>The device answers its error text.</summary>
        DeviceErrorText,

        /// <summary>The device doesn't answer in time.</summary>
        Timeout
    }

    /// <summary>
    /// A simulated safety module behind a serial connection. Every answer is handed to the callback
    /// at once, so nothing is ever buffered.
    /// </summary>
    public sealed class SimulatedSafetyModule : IDeviceConnection
    {
        private static readonly Regex requestRegex = new Regex(@"^#(?<Body>(?<Command>\w\w)(:(?<Data>.*))?:(?<Id>[0-9A-F]{4}):(?<Counter>[0-9A-F]{2}):)(?<Crc>[0-9A-F]{4})$", RegexOptions.Singleline);
        private static readonly Regex baseRequestRegex = new Regex(@"^(?<Command>OR|OW):(?<Component>\d+):(?<Object>[0-9A-F]{4})(:(?<Value>[0-9A-F]+))?$");

        private readonly Dictionary<string, DeviceObject> objects = new Dictionary<string, DeviceObject>();
        private readonly Dictionary<string, uint> baseObjects = new Dictionary<string, uint>();
        private readonly Queue<DeviceFault> faults = new Queue<DeviceFault>();
        private readonly string commandIdentifier;
        private readonly string user;
        private string password;
        private ushort? session;
        private bool online;

        /// <summary>
        /// Creates the module with the library's objects at their defaults.
        /// </summary>
        /// <param name="communicationObjectManager">The library's communication objects; their base objects too.</param>
        /// <param name="baseUnitManager">The library's base units.</param>
        /// <param name="parameterManager">The library's parameters, which give defaults and limits.</param>
        /// <param name="user">The user of the module's account.</param>
        /// <param name="password">The password of the module's account.</param>
        /// <param name="deviceSerialNumber">The serial number of the motor controller.</param>
        /// <param name="safetyModuleSerialNumber">The serial text of the safety module, up to twelve characters.</param>
        public SimulatedSafetyModule(ICommunicationObjectManager communicationObjectManager, IBaseUnitManager baseUnitManager, IParameterManager parameterManager,
            string user, string password, uint deviceSerialNumber, string safetyModuleSerialNumber)
        {
            foreach (ICommunicationObject communicationObject in communicationObjectManager.GetCommunicationObjects())
            {
                IBaseUnit baseUnit = baseUnitManager.GetBaseUnit(communicationObject.BaseUnit);
                Type displayType = baseUnit.GetType().GetInterfaces()
                    .First(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IBaseUnitValueConverter<>))
                    .GetGenericArguments()[0];
                var texts = (string[])typeof(SimulatedSafetyModule).GetMethod("GetDeviceTexts", BindingFlags.NonPublic | BindingFlags.Static)
                    .MakeGenericMethod(displayType).Invoke(null, new object[] { parameterManager, baseUnit, communicationObject.ObjectName });
                var deviceObject = new DeviceObject
                {
                    CommunicationObject = communicationObject,
                    IsSigned = baseUnit.DataType.StartsWith("INT", StringComparison.Ordinal),
                    Default = texts[0],
                    Minimum = texts[1],
                    Maximum = texts[2]
                };
                deviceObject.Value = deviceObject.Saved = deviceObject.Default;
                this.objects.Add(communicationObject.Identifier, deviceObject);
            }

            this.commandIdentifier = communicationObjectManager.GetCommunicationObjectById(0, 2).Identifier;
            string serialText = (safetyModuleSerialNumber ?? string.Empty).PadRight(12, '\0');
            this.SetBaseObject(communicationObjectManager, KnownBaseCommunicationObjectNames.DeviceSerialNumber, deviceSerialNumber);
            this.SetBaseObject(communicationObjectManager, KnownBaseCommunicationObjectNames.SafetyModuleSerialNumberHigh, ToWord(serialText, 0));
            this.SetBaseObject(communicationObjectManager, KnownBaseCommunicationObjectNames.SafetyModuleSerialNumberMid, ToWord(serialText, 4));
            this.SetBaseObject(communicationObjectManager, KnownBaseCommunicationObjectNames.SafetyModuleSerialNumberLow, ToWord(serialText, 8));
            this.SetBaseObject(communicationObjectManager, KnownBaseCommunicationObjectNames.Rs232Commando, 0);
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// Garbles the next answer in the given way; the request itself is then not carried out.
        /// </summary>
        public void GarbleNextAnswer(DeviceFault fault)
        {
            this.faults.Enqueue(fault);
        }

        /// <summary>
        /// Sets the value of an object as the device holds it, read-only ones too, for the tests'
        /// error paths.
        /// </summary>
        /// <param name="identifier">The object's module and object number as four hex digits.</param>
        /// <param name="deviceValue">The value as the protocol's hex text.</param>
        public void SetObjectValue(string identifier, string deviceValue)
        {
            this.objects[identifier].Value = deviceValue;
        }

        public bool IsOnline()
        {
            return this.online;
        }

        public IDeviceResponse Connect()
        {
            // Connecting always succeeds here and only sets the flag that IsOnline reports;
            // nothing is opened, and nothing ever clears the flag.
            this.online = true;
            return new DeviceResponse(ResponseClassification.Ok, "OK");
        }

        public void SendRequest(string request, DeviceResponseCallback callback, int maximumProcessingTime)
        {
            // The maximum processing time is ignored: the answer is built and handed to the
            // callback at once, on the caller's thread, so a timeout is seen only when one was
            // queued with GarbleNextAnswer.
            callback(this.Answer(request));
        }

        public void FlushInputBuffer()
        {
            // Every answer is handed over at once, so there is nothing buffered to drop.
        }

        /// <summary>
        /// Gives the device texts of the default, minimum and maximum of a parameter; a read-only
        /// object has no limits.
        /// </summary>
        private static string[] GetDeviceTexts<T>(IParameterManager parameterManager, IBaseUnitValueConverter<T> baseUnit, string objectName) where T : struct
        {
            IParameter<T> parameter = parameterManager.GetParameter<T>(objectName);
            return parameter.IsWriteable
                ? new[] { baseUnit.ConvertDisplayToMessageValue(parameter.Default), baseUnit.ConvertDisplayToMessageValue(parameter.Minimum), baseUnit.ConvertDisplayToMessageValue(parameter.Maximum) }
                : new[] { baseUnit.ConvertDisplayToMessageValue(parameter.Default), null, null };
        }

        private static uint ToWord(string text, int start)
        {
            return ((uint)text[start] << 24) | ((uint)text[start + 1] << 16) | ((uint)text[start + 2] << 8) | text[start + 3];
        }

        /// <summary>
        /// Reads hex text as a number, as two's complement of its width when the object is signed.
        /// </summary>
        private static decimal ToNumber(string hex, bool isSigned)
        {
            ulong value = ulong.Parse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            int bits = hex.Length * 4;
            if (isSigned && (value >> (bits - 1)) == 1)
            {
                return value - ((bits == 64) ? (decimal)ulong.MaxValue + 1 : (decimal)(1UL << bits));
            }

            return value;
        }

        private static ushort CalculateCrc(string text, uint polynomial, uint start)
        {
            uint register = start;
            foreach (byte character in Encoding.ASCII.GetBytes(text))
            {
                uint current = (uint)character << 8;
                for (int bit = 0; bit < 8; bit++)
                {
                    register = (((register ^ current) & 0x8000) != 0) ? (register << 1) ^ polynomial : register << 1;
                    current <<= 1;
                }
            }

            return (ushort)register;
        }

        private void SetBaseObject(ICommunicationObjectManager communicationObjectManager, string name, uint value)
        {
            IBaseCommunicationObject baseObject = communicationObjectManager.GetBaseCommunicationObjectByName(name);
            this.baseObjects.Add(string.Format(CultureInfo.InvariantCulture, "{0}:{1:X4}", baseObject.ComponentNumber, baseObject.ObjectNumber), value);
        }

        private IDeviceResponse Answer(string request)
        {
            Match match = requestRegex.Match(request);
            if (this.faults.Count > 0)
            {
                return this.Garble(this.faults.Dequeue(), match);
            }

            if (!match.Success)
            {
                return new DeviceResponse(ResponseClassification.Ok, this.AnswerBase(request));
            }

            if (CalculateCrc(match.Groups["Body"].Value, 0x1021, 0xFFFF) != ushort.Parse(match.Groups["Crc"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture))
            {
                return new DeviceResponse(ResponseClassification.Ok, "CRC-ERROR!");
            }

            string command = match.Groups["Command"].Value;
            ushort id = ushort.Parse(match.Groups["Id"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            string data;
            try
            {
                data = this.Execute(command, match.Groups["Data"].Value, id);
            }
            catch (FormatException)
            {
                data = null;
            }
            catch (OverflowException)
            {
                data = null;
            }

            if (data == null)
            {
                return new DeviceResponse(ResponseClassification.Ok, "FORMATERROR!");
            }

            if (data == "FALSE-ID")
            {
                return new DeviceResponse(ResponseClassification.Ok, data);
            }

            return new DeviceResponse(ResponseClassification.Ok, this.Frame(command, data, match.Groups["Id"].Value, match.Groups["Counter"].Value));
        }

        private string Frame(string command, string data, string id, string counter)
        {
            string body = string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}:{3}:", command, data, id, counter);
            return body + CalculateCrc(body, 0x8005, 0).ToString("X4", CultureInfo.InvariantCulture);
        }

        private IDeviceResponse Garble(DeviceFault fault, Match match)
        {
            string command = match.Success ? match.Groups["Command"].Value : "OR";
            string id = match.Success ? match.Groups["Id"].Value : "0000";
            string counter = match.Success ? match.Groups["Counter"].Value : "00";
            switch (fault)
            {
                case DeviceFault.Checksum:
                    string frame = this.Frame(command, "OK", id, counter);
                    return new DeviceResponse(ResponseClassification.Ok, frame.Substring(0, frame.Length - 4) + (CalculateCrc(frame.Substring(0, frame.Length - 4), 0x8005, 0) ^ 0xFFFF).ToString("X4", CultureInfo.InvariantCulture));
                case DeviceFault.PackageCounter:
                    string otherCounter = ((byte)(byte.Parse(counter, NumberStyles.HexNumber, CultureInfo.InvariantCulture) + 1)).ToString("X2", CultureInfo.InvariantCulture);
                    return new DeviceResponse(ResponseClassification.Ok, this.Frame(command, "OK", id, otherCounter));
                case DeviceFault.DeviceErrorText:
                    return new DeviceResponse(ResponseClassification.Ok, "ERROR!");
                case DeviceFault.Timeout:
                    return new DeviceResponse(ResponseClassification.Timeout, "No answer within the maximum processing time.");
                default:
                    return new DeviceResponse(ResponseClassification.Ok, "#garbled");
            }
        }

        /// <summary>
        /// Carries out a safety frame and gives the data of its answer.
        /// </summary>
        private string Execute(string command, string data, ushort id)
        {
            bool isSessionId = this.session.HasValue && this.session.Value == id;
            switch (command)
            {
                case "SO":
                    if (this.session.HasValue)
                    {
                        return "E0017";
                    }

                    if (!this.IsAccount(data))
                    {
                        return "E0016";
                    }

                    this.session = id;
                    return "OK";
                case "SC":
                    if (!isSessionId)
                    {
                        return "FALSE-ID";
                    }

                    this.session = null;
                    return "OK";
                case "PC":
                    if (!isSessionId)
                    {
                        return "FALSE-ID";
                    }

                    string[] account = data.Split(':');
                    if (account.Length != 2 || account[0] != ToField(this.user))
                    {
                        return "E0016";
                    }

                    this.password = DecodePassword(account[1]);
                    return "OK";
                case "OR":
                    DeviceObject readObject;
                    if (!this.objects.TryGetValue(data, out readObject))
                    {
                        return data + ":E0005";
                    }

                    return string.Format(CultureInfo.InvariantCulture, "{0}:{1}:{2}", data, readObject.IsDirty ? 1 : 0, readObject.Value);
                case "OW":
                    return this.Write(data.Split(':'), id, isSessionId);
                case "OV":
                    if (!isSessionId)
                    {
                        return "FALSE-ID";
                    }

                    string[] validation = data.Split(':');
                    DeviceObject validatedObject;
                    if (!this.objects.TryGetValue(validation[0], out validatedObject))
                    {
                        return validation[0] + ":E0005";
                    }

                    if (validation.Length != 2 || validation[1] != validatedObject.Value)
                    {
                        return validation[0] + ":E0012";
                    }

                    validatedObject.IsDirty = false;
                    return validation[0] + ":OK";
                case "VR":
                    return this.CalculateValidationCode().ToString("X8", CultureInfo.InvariantCulture);
                case "VP":
                    if (!isSessionId)
                    {
                        return "FALSE-ID";
                    }

                    string[] totalValidation = data.Split(':');
                    if (totalValidation.Length != 2 || uint.Parse(totalValidation[1], NumberStyles.HexNumber, CultureInfo.InvariantCulture) != this.CalculateValidationCode())
                    {
                        return "E000F";
                    }

                    foreach (DeviceObject deviceObject in this.objects.Values)
                    {
                        deviceObject.IsDirty = false;
                    }

                    return "OK";
                case "PR":
                    foreach (DeviceObject deviceObject in this.objects.Values)
                    {
                        deviceObject.Value = deviceObject.Saved = deviceObject.Default;
                        deviceObject.IsDirty = false;
                    }

                    return "OK";
                default:
                    return null;
            }
        }

        private string Write(string[] write, ushort id, bool isSessionId)
        {
            DeviceObject deviceObject;
            if (write.Length != 2 || !this.objects.TryGetValue(write[0], out deviceObject))
            {
                return write[0] + ":E0005";
            }

            if (!deviceObject.CommunicationObject.IsWriteable)
            {
                return write[0] + ":E000A";
            }

            if (deviceObject.CommunicationObject.IsParameter)
            {
                if (!this.session.HasValue)
                {
                    return write[0] + ":E0009";
                }

                if (!isSessionId)
                {
                    return "FALSE-ID";
                }
            }

            decimal value = ToNumber(write[1], deviceObject.IsSigned);
            if (value < ToNumber(deviceObject.Minimum, deviceObject.IsSigned))
            {
                return write[0] + ":E0006";
            }

            if (value > ToNumber(deviceObject.Maximum, deviceObject.IsSigned))
            {
                return write[0] + ":E0007";
            }

            if (write[0] == this.commandIdentifier && !this.ExecuteCommand((CmdEnum)(uint)value))
            {
                return write[0] + ":E0011";
            }

            // The device keeps the value on the object's internal quantification grid, as
            // BaseUnit.AreEqual describes: dropped onto the coarser grid and mapped back, rounding
            // up, negative values away from zero. The answer echoes the written text.
            InternalQuantification grid = deviceObject.CommunicationObject.InternalQuantification;
            decimal onGrid = decimal.Truncate((decimal.Truncate(value * grid.Numerator / grid.Denominator) * grid.Denominator + Math.Sign(value) * (grid.Numerator - 1)) / grid.Numerator);
            ulong bits = (onGrid < 0) ? unchecked((ulong)(long)onGrid) : (ulong)onGrid;
            deviceObject.Value = bits.ToString("X16", CultureInfo.InvariantCulture).Substring(16 - write[1].Length);
            deviceObject.IsDirty = deviceObject.CommunicationObject.IsParameter;
            return write[0] + ":" + write[1];
        }

        private bool ExecuteCommand(CmdEnum command)
        {
            switch (command)
            {
                case CmdEnum.Reset:
                    this.session = null;
                    return true;
                case CmdEnum.LoadDefaults:
                    foreach (DeviceObject deviceObject in this.objects.Values.Where(candidate => candidate.CommunicationObject.IsParameter))
                    {
                        deviceObject.Value = deviceObject.Default;
                        deviceObject.IsDirty = true;
                    }

                    return true;
                case CmdEnum.SaveParameters:
                    foreach (DeviceObject deviceObject in this.objects.Values)
                    {
                        deviceObject.Saved = deviceObject.Value;
                    }

                    return true;
                case CmdEnum.LoadParameters:
                    foreach (DeviceObject deviceObject in this.objects.Values)
                    {
                        deviceObject.Value = deviceObject.Saved;
                        deviceObject.IsDirty = false;
                    }

                    return true;
                case CmdEnum.AcknowledgeError:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Answers a frame of the motor controller's base protocol.
        /// </summary>
        private string AnswerBase(string request)
        {
            Match match = baseRequestRegex.Match(request);
            if (!match.Success)
            {
                return "FORMATERROR!";
            }

            string command = match.Groups["Command"].Value;
            string key = match.Groups["Component"].Value + ":" + match.Groups["Object"].Value;
            if (!this.baseObjects.ContainsKey(key))
            {
                return command + ":00040000";
            }

            if (command == "OR")
            {
                return string.Format(CultureInfo.InvariantCulture, "{0}:{1:X8}", match.Groups["Object"].Value, this.baseObjects[key]);
            }

            this.baseObjects[key] = uint.Parse(match.Groups["Value"].Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return "OK!";
        }

        private bool IsAccount(string data)
        {
            string[] account = data.Split(':');
            return account.Length == 2
                && account[0] == ToField(this.user)
                && DecodePassword(account[1]) == ToField(this.password);
        }

        /// <summary>
        /// User and password travel as fields of eight characters, cut or padded with spaces.
        /// </summary>
        private static string ToField(string text)
        {
            return text.PadRight(8).Substring(0, 8);
        }

        private static string DecodePassword(string hex)
        {
            var builder = new StringBuilder();
            for (int index = 0; index + 1 < hex.Length; index += 2)
            {
                builder.Append((char)byte.Parse(hex.Substring(index, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
            }

            return builder.ToString();
        }

        /// <summary>
        /// A code over the current values of all parameters (FNV-1a), so it changes with any of them.
        /// </summary>
        private uint CalculateValidationCode()
        {
            uint code = 2166136261;
            foreach (DeviceObject deviceObject in this.objects.Values.Where(candidate => candidate.CommunicationObject.IsParameter))
            {
                foreach (char character in deviceObject.CommunicationObject.Identifier + "=" + deviceObject.Value + ";")
                {
                    code = (code ^ character) * 16777619;
                }
            }

            return code;
        }

        private sealed class DeviceObject
        {
            public ICommunicationObject CommunicationObject { get; set; }

            public bool IsSigned { get; set; }

            public string Default { get; set; }

            public string Minimum { get; set; }

            public string Maximum { get; set; }

            public string Value { get; set; }

            public string Saved { get; set; }

            public bool IsDirty { get; set; }
        }

        private sealed class DeviceResponse : IDeviceResponse
        {
            public DeviceResponse(ResponseClassification classification, string message)
            {
                this.Classification = classification;
                this.Message = message;
            }

            public ResponseClassification Classification { get; private set; }

            public string Message { get; private set; }
        }
    }
}
