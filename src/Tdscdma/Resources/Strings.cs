/*
 * Returns the mode's trace labels as read-only properties, each giving the same fixed English
 * literal on every call.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.Resources
{
    /// <summary>
    /// The mode's trace labels.
    /// </summary>
    internal static class Strings
    {
        public static string ConstellationTraceLabel { get { return "Constellation"; } }

        public static string EVMTraceLabel { get { return "EVM"; } }

        public static string MaximumEVMTraceLabel { get { return "Maximum EVM"; } }

        public static string MagnitudeErrorTraceLabel { get { return "Magnitude Error"; } }

        public static string MaximumMagnitudeErrorTraceLabel { get { return "Maximum Magnitude Error"; } }

        public static string PhaseErrorTraceLabel { get { return "Phase Error"; } }

        public static string MaximumPhaseErrorTraceLabel { get { return "Maximum Phase Error"; } }

        /// <summary>
        /// These two labels drop the TraceLabel ending that the other properties use, so a search
        /// for that ending misses them.
        /// </summary>
        public static string CodeDomainError { get { return "Code Domain Error"; } }

        public static string MaximumCodeDomainError { get { return "Maximum Code Domain Error"; } }
    }
}
