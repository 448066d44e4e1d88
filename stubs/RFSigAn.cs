// Stand-in for the host framework (not the framework itself): the interfaces between the host,
// its measurements and the instrument.
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFSigAn
{
    /// <summary>
    /// A setting or result: its description, its current value and the text the host shows.
    /// </summary>
    public interface IDriverAttribute
    {
        int Id { get; }
        string Tag { get; }
        string DisplayName { get; }
        string Folder { get; }
        string SelectorString { get; }
        AttributeAccess Access { get; }
        object Value { get; }
        string Text { get; }
        bool IsAvailable { get; }

        /// <summary>Writes a value given as text; a value the attribute does not take is refused with an ArgumentException.</summary>
        void SetValue(string text);

        /// <summary>Reads the value from the instrument, where the attribute is a result or a trace.</summary>
        void Read(IDriverOperations driverOperations);

        /// <summary>Runs the attribute's state checker on the mode attributes and keeps the answer in IsAvailable.</summary>
        void CheckState(IEnumerable<IDriverAttribute> modeAttributes);
    }

    /// <summary>
    /// The instrument: attribute values and traces of the last measurement, at a selector string.
    /// </summary>
    public interface IDriverOperations
    {
        double GetAttribute(string selectorString, int attributeId);

        double[] FetchTrace(string selectorString, string traceName, out double x0, out double dx);
    }

    public interface IDeviceCapabilities
    {
    }

    public interface IMarkerCollection
    {
    }

    public interface IColorManager
    {
    }

    public interface IRepeatedAttributeSourceManager
    {
    }

    public interface ITrace
    {
        IEnumerable<IDriverAttribute> AttributesDeterminingAvailability { get; }
        string Label { get; }
        string XAxisLabel { get; }
        string ConfigurationKey { get; }
        bool IsAvailable { get; }

        void CheckState(IEnumerable<IDriverAttribute> modeAttributes);

        /// <summary>Fetches the trace from the instrument as the (x, y) points the host plots.</summary>
        IReadOnlyList<(double X, double Y)> Fetch(IDriverOperations driverOperations);
    }

    /// <summary>
    /// A result repeated once per index (per detected channel, say); the count attribute, read
    /// from the instrument, says how many groups there are.
    /// </summary>
    public interface IRepeatedAttributesCollection
    {
        IDriverAttribute CountAttribute { get; }
        IDriverAttribute IndexAttribute { get; }
        IReadOnlyList<IRepeatedAttributeGroup> Groups { get; }

        void QueryCountAttributes(IDriverOperations driverOperations, IRepeatedAttributeSourceManager collectionManager);

        void CheckState(IEnumerable<IDriverAttribute> modeAttributes, IRepeatedAttributeSourceManager collectionManager, IDeviceCapabilities deviceCapabilities);
    }

    public interface IRepeatedAttributeGroup
    {
        IEnumerable<IDriverAttribute> Attributes { get; }
    }

    public interface IMeasurementSettingsPanel
    {
        /// <summary>The settings to show, in their order, from the mode attributes.</summary>
        IEnumerable<IDriverAttribute> GetSettings(IEnumerable<IDriverAttribute> modeAttributes);
    }

    /// <summary>
    /// What the host asks of a measurement.
    /// </summary>
    public interface IMeasurement
    {
        string Name { get; }
        string ShortName { get; }
        IDriverAttribute MeasurementEnabledAttribute { get; }
        IMeasurementSettingsPanel SettingsPanel { get; }
        IEnumerable<ITrace> DefaultVisibleTraces { get; }

        IEnumerable<IDriverAttribute> CreateAttributes();

        IEnumerable<IDriverAttribute> CreateResults();

        IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);

        /// <summary>The host's call after a measurement: brings the result availability up to date.</summary>
        void OnMeasurementComplete(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager);
    }
}

namespace NationalInstruments.InstrumentFramework.RFSigAn.Resources
{
    public static class Strings
    {
        public static string ModulationAccuracy { get { return "Modulation Accuracy"; } }

        public static string ModAcc { get { return "ModAcc"; } }

        public static string SecondsAxisLabel { get { return "Time (s)"; } }

        public static string ChannelCode { get { return "Channel Code"; } }
    }
}
