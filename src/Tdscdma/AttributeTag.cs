/*
 * Names, in one enum, the mode's ModAcc settings, its scalar results, the results of each detected
 * channel and its traces, grouped in that order.
 */
namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma
{
    /// <summary>
    /// The tags the mode's attributes, results and traces are known by; an attribute is looked up
    /// by the name of its tag.
    /// </summary>
    internal enum AttributeTag
    {
        // ModAcc settings
        ModAccMeasurementEnabled,
        /// <summary>
        /// No member is given a value, so they number from 0 in declaration order:
        /// ModAccMeasurementEnabled above is 0 and this member is 1. Inserting or moving a member
        /// renumbers every member after it.
        /// </summary>
        ModAccSynchronizationMode,
        ModAccSlotType,
        ModAccMeasurementOffset,
        ModAccMeasurementLength,
        ModAccSpectrumInverted,
        ModAccIQOriginOffsetRemovalEnabled,
        ModAccIQGainImbalanceRemovalEnabled,
        ModAccIQQuadratureErrorRemovalEnabled,
        ModAccRRCFilterEnabled,
        ModAccAveragingEnabled,
        ModAccAveragingCount,
        ModAccAllTracesEnabled,

        // ModAcc results
        RmsCompositeEvm,
        /// <summary>
        /// The scalar results start at RmsCompositeEvm, which is 13 because it follows the thirteen
        /// settings, and end at FrequencyError, which is 56.
        /// </summary>
        PeakCompositeEvm,
        RmsCompositeMagnitudeError,
        RmsCompositePhaseError,
        ChipRateError,
        CompositeRho,
        MaximumCompositeRho,
        RmsMidambleEvm,
        PeakMidambleEvm,
        RmsMidambleMagnitudeError,
        RmsMidamblePhaseError,
        MidambleRho,
        MidamblePower,
        MidambleCode,
        MidambleShift,
        RmsDataEvm,
        PeakDataEvm,
        RmsDataMagnitudeError,
        RmsDataPhaseError,
        DataRho,
        PeakDataCde,
        MaximumPeakDataCde,
        PeakDataCdeSpreadingFactor,
        PeakDataCdeCode,
        PeakDataActiveCde,
        MaximumPeakDataActiveCde,
        PeakDataActiveCdeSpreadingFactor,
        PeakDataActiveCdeCode,
        PeakDataActiveCdeNumberOfChannels,
        PeakDataRcde,
        MaximumPeakDataRcde,
        PeakDataRcdeSpreadingFactor,
        PeakDataRcdeCode,
        DataField1Power,
        DataField2Power,
        RmsPilotEvm,
        PeakPilotEvm,
        RmsPilotMagnitudeError,
        RmsPilotPhaseError,
        PilotRho,
        IqOriginOffset,
        IqGainImbalance,
        IqQuadratureError,
        FrequencyError,

        // Detected-channel results
        ChannelResultChannelsDetected,
        /// <summary>
        /// ChannelResultChannelsDetected is 57, and this group ends at
        /// ChannelResultChannelizationCode, which is 62. ChannelIndex alone lacks the ChannelResult
        /// prefix, so a lookup by name must use it exactly as spelled.
        /// </summary>
        ChannelIndex,
        ChannelResultSlotIndex,
        ChannelResultSpreadingFactor,
        ChannelResultModType,
        ChannelResultChannelizationCode,

        // ModAcc traces
        ConstellationTrace,
        /// <summary>
        /// The traces run from ConstellationTrace, 63, to MaximumCDE, 71. The last two do not end
        /// in Trace as the others do.
        /// </summary>
        EVMTrace,
        MaximumEVMTrace,
        MagnitudeErrorTrace,
        MaximumMagnitudeErrorTrace,
        PhaseErrorTrace,
        MaximumPhaseErrorTrace,
        CDE,
        MaximumCDE,
    }
}
