using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Linq;
using System.Numerics;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
    /// <summary>
    /// Fetches the mode's traces from the instrument at the selector string given, in the forms
    /// the trace attributes take.
    /// </summary>
    internal static class StaticModeOperations
    {
        /// <summary>
        /// The instrument gives the constellation as I/Q pairs: I0, Q0, I1, Q1 and so on.
        /// </summary>
        public static Complex[] FetchModAccConstellationTrace(IDriverOperations driverOperations, string selectorString)
        {
            var iq = FetchWaveform(driverOperations, selectorString, "Constellation").Values;
            return Enumerable.Range(0, iq.Length / 2).Select(point => new Complex(iq[2 * point], iq[2 * point + 1])).ToArray();
        }

        public static (double X0, double Dx, double[] Values) FetchEvmTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchWaveform(driverOperations, selectorString, "EVM");
        }

        public static (double X0, double Dx, double[] Values) FetchMaximumEvmTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchWaveform(driverOperations, selectorString, "MaximumEVM");
        }

        public static (double X0, double Dx, double[] Values) FetchMagnitudeErrorTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchWaveform(driverOperations, selectorString, "MagnitudeError");
        }

        public static (double X0, double Dx, double[] Values) FetchMaximumMagnitudeErrorTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchWaveform(driverOperations, selectorString, "MaximumMagnitudeError");
        }

        public static (double X0, double Dx, double[] Values) FetchPhaseErrorTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchWaveform(driverOperations, selectorString, "PhaseError");
        }

        public static (double X0, double Dx, double[] Values) FetchMaximumPhaseErrorTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchWaveform(driverOperations, selectorString, "MaximumPhaseError");
        }

        public static (double X, double Y)[] FetchCodeDomainErrorTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchChannelCodePoints(driverOperations, selectorString, "CDE");
        }

        public static (double X, double Y)[] FetchMaximumCodeDomainErrorTrace(IDriverOperations driverOperations, string selectorString)
        {
            return FetchChannelCodePoints(driverOperations, selectorString, "MaximumCDE");
        }

        /// <summary>
        /// A waveform over time: its start x0 and spacing dx, in seconds, and its values.
        /// </summary>
        private static (double X0, double Dx, double[] Values) FetchWaveform(IDriverOperations driverOperations, string selectorString, string traceName)
        {
            double x0, dx;
            var values = driverOperations.FetchTrace(selectorString, traceName, out x0, out dx);
            return (x0, dx, values);
        }

        /// <summary>
        /// One point per channel code: the instrument gives the first code x0 and the code step dx.
        /// </summary>
        private static (double X, double Y)[] FetchChannelCodePoints(IDriverOperations driverOperations, string selectorString, string traceName)
        {
            var trace = FetchWaveform(driverOperations, selectorString, traceName);
            return trace.Values.Select((value, code) => (trace.X0 + code * trace.Dx, value)).ToArray();
        }
    }
}
