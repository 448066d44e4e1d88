/*
 * Exports a measurement factory under the "ModAcc" and "Tdscdma" keys. Its name and enabled
 * identifier forward to Internal.Measurement's static properties, so both always match the
 * measurement. Each CreateMeasurement call builds a new Internal.Measurement.
 */
using NationalInstruments.InstrumentFramework.RFmx.Mode;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc
{
    [ExportMeasurementFactory("ModAcc", "Tdscdma")]
    public sealed class MeasurementFactory : IMeasurementFactory
    {
        public string MeasurementName { get { return Internal.Measurement.MeasurementName; } }

        public int MeasurementEnabledAttributeIdentifier { get { return Internal.Measurement.MeasurementEnabledAttributeIdentifier; } }

        public IMeasurement CreateMeasurement(IEnumerable<IDriverAttribute> modeAttributes, IMarkerCollection modeMarkerCollection, IColorManager colorManager)
        {
            return new Internal.Measurement(modeAttributes, modeMarkerCollection, colorManager);
        }
    }
}
