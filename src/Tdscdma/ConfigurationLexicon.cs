/*
 * Gives each ModAcc trace a fixed configuration key, made of the trace's name behind a Tdscdma.
 * prefix.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
    /// <summary>
    /// The keys under which the host stores each trace's configuration.
    /// </summary>
    internal static class ConfigurationLexicon
    {
        public const string ModAccConstellationTrace = "Tdscdma.ModAccConstellationTrace";
        public const string ModAccEVMTrace = "Tdscdma.ModAccEVMTrace";
        public const string ModAccMaximumEVMTrace = "Tdscdma.ModAccMaximumEVMTrace";
        public const string ModAccMagnitudeErrorTrace = "Tdscdma.ModAccMagnitudeErrorTrace";
        public const string ModAccMaximumMagnitudeErrorTrace = "Tdscdma.ModAccMaximumMagnitudeErrorTrace";
        public const string ModAccPhaseErrorTrace = "Tdscdma.ModAccPhaseErrorTrace";
        public const string ModAccMaximumPhaseErrorTrace = "Tdscdma.ModAccMaximumPhaseErrorTrace";
        /// <summary>
        /// Changing a value moves the key that trace's configuration is stored under, so
        /// configuration stored under the old key is no longer found by it.
        /// </summary>
        public const string ModAccCodeDomainErrorTrace = "Tdscdma.ModAccCodeDomainErrorTrace";
        public const string ModAccMaximumCodeDomainErrorTrace = "Tdscdma.ModAccMaximumCodeDomainErrorTrace";
    }
}
