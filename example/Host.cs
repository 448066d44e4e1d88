using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Example
{
    /// <summary>
    /// The host's part and no more: finds a measurement factory, creates the measurement with what
    /// it declares, applies settings, and brings everything up to date after a measurement.
    /// </summary>
    public sealed class Host
    {
        public Host(IMeasurementFactory factory)
        {
            Measurement = factory.CreateMeasurement(ModeAttributes, null, null);
            ModeAttributes.AddRange(Measurement.CreateAttributes());
            Results = Measurement.CreateResults().ToList();
            ResultCollections = Measurement.CreateResultCollections().ToList();
            Traces = Measurement.CreateTraces(ModeAttributes, ResultCollections, null).ToList();
        }

        public List<IDriverAttribute> ModeAttributes { get; } = new List<IDriverAttribute>();

        public IMeasurement Measurement { get; }

        public List<IDriverAttribute> Results { get; }

        public List<IRepeatedAttributesCollection> ResultCollections { get; }

        public List<ITrace> Traces { get; }

        /// <summary>
        /// The factory the assembly exports under the two names, or null.
        /// </summary>
        public static IMeasurementFactory FindFactory(Assembly assembly, string measurementName, string modeName)
        {
            var factoryType = assembly.GetExportedTypes().FirstOrDefault(type => type.GetCustomAttributes<ExportMeasurementFactoryAttribute>()
                .Any(export => export.MeasurementName == measurementName && export.ModeName == modeName));
            return factoryType == null ? null : (IMeasurementFactory)Activator.CreateInstance(factoryType);
        }

        public IDriverAttribute Setting(string tag)
        {
            return AttributeUtility.GetAttributeFromTag(ModeAttributes, tag) ?? throw new ArgumentException("There is no setting " + tag + ".");
        }

        /// <summary>
        /// Applies a Tag=value setting; a value the setting does not take is refused with an ArgumentException.
        /// </summary>
        public void Apply(string setting)
        {
            var parts = setting.Split('=', 2);
            if (parts.Length != 2)
                throw new ArgumentException(setting + " is not Tag=value.");
            Setting(parts[0]).SetValue(parts[1]);
        }

        /// <summary>
        /// After a measurement: reads the results, has the measurement update what is available,
        /// reads the detected-channel results and checks each result's and trace's state.
        /// </summary>
        public void Update(IDriverOperations instrument)
        {
            foreach (var result in Results)
                result.Read(instrument);
            Measurement.OnMeasurementComplete(instrument, null, null);
            foreach (var attribute in ResultCollections.SelectMany(collection => collection.Groups).SelectMany(group => group.Attributes))
                attribute.Read(instrument);
            foreach (var result in Results)
                result.CheckState(ModeAttributes);
            foreach (var trace in Traces)
                trace.CheckState(ModeAttributes);
        }
    }
}
