// Stand-in for the host framework (not the framework itself): the traces a measurement shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using NationalInstruments.InstrumentFramework.RFSigAn;

namespace NationalInstruments.InstrumentFramework.RFmx.RFSigAn
{
    /// <summary>
    /// Fetch reads the data attribute and turns its value into (X, Y) points with a converter that
    /// the factory picks. A complex array becomes (real, imaginary) pairs, and an (x0, dx, values)
    /// waveform puts value i at x0 + i·dx. Code domain error data is cast straight to a point list.
    /// Availability and state checks look only at the data attribute.
    /// </summary>
    public enum AxisType
    {
        Linear,
    }

    public static class TraceFactory
    {
        /// <summary>The constellation: each complex point is plotted at (I, Q).</summary>
        public static ITrace CreateConstellationTrace(IDriverAttribute dataAttribute, IEnumerable<IDriverAttribute> attributesDeterminingAvailability, string label, string configurationKey)
        {
            return new Trace(dataAttribute, attributesDeterminingAvailability, label, null, configurationKey, value => ((Complex[])value).Select(point => (point.Real, point.Imaginary)).ToList());
        }

        /// <summary>A waveform: value i is plotted at x0 + i dx.</summary>
        public static ITrace CreateModAccTrace(IDriverAttribute dataAttribute, IEnumerable<IDriverAttribute> attributesDeterminingAvailability, string xAxisLabel, string label, string configurationKey, AxisType axisType)
        {
            return new Trace(dataAttribute, attributesDeterminingAvailability, label, xAxisLabel, configurationKey, value =>
            {
                var waveform = ((double X0, double Dx, double[] Values))value;
                return waveform.Values.Select((y, index) => (waveform.X0 + index * waveform.Dx, y)).ToList();
            });
        }

        public static ITrace CreateCDETrace(IDriverAttribute dataAttribute, IEnumerable<IDriverAttribute> attributesDeterminingAvailability, string xAxisLabel, string label, string configurationKey)
        {
            return new Trace(dataAttribute, attributesDeterminingAvailability, label, xAxisLabel, configurationKey, value => (IReadOnlyList<(double X, double Y)>)value);
        }
    }

    internal sealed class Trace : ITrace
    {
        private readonly Func<object, IReadOnlyList<(double X, double Y)>> toPoints;

        public Trace(IDriverAttribute dataAttribute, IEnumerable<IDriverAttribute> attributesDeterminingAvailability, string label, string xAxisLabel, string configurationKey, Func<object, IReadOnlyList<(double X, double Y)>> toPoints)
        {
            DataAttribute = dataAttribute;
            AttributesDeterminingAvailability = attributesDeterminingAvailability;
            Label = label;
            XAxisLabel = xAxisLabel;
            ConfigurationKey = configurationKey;
            this.toPoints = toPoints;
        }

        public IDriverAttribute DataAttribute { get; }

        public IEnumerable<IDriverAttribute> AttributesDeterminingAvailability { get; }

        public string Label { get; }

        public string XAxisLabel { get; }

        public string ConfigurationKey { get; }

        public bool IsAvailable { get { return DataAttribute.IsAvailable; } }

        public void CheckState(IEnumerable<IDriverAttribute> modeAttributes)
        {
            DataAttribute.CheckState(modeAttributes);
        }

        public IReadOnlyList<(double X, double Y)> Fetch(IDriverOperations driverOperations)
        {
            DataAttribute.Read(driverOperations);
            return toPoints(DataAttribute.Value);
        }
    }
}
