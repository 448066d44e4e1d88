// Stand-in for the host framework (not the framework itself): the base of a measurement.
using System.Collections.Generic;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    public abstract class BaseMeasurement : IMeasurement
    {
        protected BaseMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager)
        {
            ModeAttributes = modeAttributes;
        }

        protected IEnumerable<IDriverAttribute> ModeAttributes { get; }

        public abstract string Name { get; }

        public abstract string ShortName { get; }

        public abstract bool SupportsCompositeMeasurement { get; }

        public abstract IDriverAttribute MeasurementEnabledAttribute { get; }

        public abstract IMeasurementSettingsPanel SettingsPanel { get; }

        public abstract IEnumerable<ITrace> DefaultVisibleTraces { get; }

        public abstract IEnumerable<IDriverAttribute> PrimaryResultsAttributes { get; }

        public abstract IEnumerable<IDriverAttribute> CreateAttributes();

        public abstract IEnumerable<IDriverAttribute> CreateResults();

        public abstract IEnumerable<string> GetDataCaptureConfigurationAttributesTag();

        public abstract IMeasurementResultsFormatter CreateResultsFormatter();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateAttributeCollections();

        public abstract IEnumerable<IRepeatedAttributesCollection> CreateResultCollections();

        public abstract IEnumerable<ITrace> CreateTraces(IEnumerable<IDriverAttribute> modeAttributes, IEnumerable<IRepeatedAttributesCollection> measurementResultCollections, IMarkerCollection markerCollection);

        public void OnMeasurementComplete(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IRepeatedAttributeSourceManager collectionManager)
        {
            UpdateResultsAvailability(driverOperations, deviceCapabilities, ModeAttributes, collectionManager);
        }

        protected abstract void UpdateResultsAvailability(IDriverOperations driverOperations, IDeviceCapabilities deviceCapabilities, IEnumerable<IDriverAttribute> modeAttributes, IRepeatedAttributeSourceManager collectionManager);
    }

    public interface IMeasurementResultsFormatter
    {
    }

    public class BaseMeasurementResultsFormatter : IMeasurementResultsFormatter
    {
        public static IMeasurementResultsFormatter Empty { get; } = new BaseMeasurementResultsFormatter();
    }
}
