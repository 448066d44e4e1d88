/*
 * Builds a new list of ModAcc driver settings on each call; Measurement.CreateAttributes takes
 * this list and finds the enabled attribute in it by tag. Every attribute is read-write and
 * write-invalidates. Each also receives the same "TDSCDMASignal" mapping, a display name, a tag
 * and the ModAcc folder. Enum attributes add a value-to-label map and a default. Integer
 * attributes add a default, a unit checker and a range checker. Boolean attributes add a default
 * value.
 */
using NationalInstruments.InstrumentFramework.RFmx.RFSigAn;
using NationalInstruments.InstrumentFramework.RFSigAn;
using System.Collections.Generic;

namespace NationalInstruments.InstrumentFramework.RFmx.Tdscdma.ModAcc.Internal
{
    internal static class MeasurementAttributes
    {
        /// <summary>
        /// Folder passed to every attribute below, so all ModAcc settings share one grouping.
        /// </summary>
        internal const string MeasurementFolder = "ModAcc";

        /// <summary>
        /// Numeric identifiers handed to the factory calls below; the enabled attribute's
        /// identifier comes from Measurement instead.
        /// </summary>
        private const int SynchronizationModeAttributeId = 7409666;
        private const int MeasurementOffsetAttributeId = 7409667;
        private const int MeasurementLengthAttributeId = 7409668;
        private const int SlotTypeAttributeId = 7409670;
        private const int SpectrumInvertedAttributeId = 7409674;
        private const int AveragingEnabledAttributeId = 7409675;
        private const int AveragingCountAttributeId = 7409677;
        private const int IQGainImbalanceRemovalEnabledAttributeId = 7409681;
        private const int IQQuadratureErrorRemovalEnabledAttributeId = 7409682;
        private const int RRCFilterEnabledAttributeId = 7409683;
        private const int IQOriginOffsetRemovalEnabledAttributeId = 7409691;
        /// <summary>
        /// Used twice: as the all-traces attribute's own identifier and as an extra argument to the
        /// enabled attribute.
        /// </summary>
        private const int AllTracesEnabledAttributeId = 7409692;

        public static IEnumerable<IDriverAttribute> CreateMeasurementAttributes()
        {
            var attributes = new List<IDriverAttribute>();

            // Besides its own identifier, the enabled attribute receives the all-traces
            // identifier, which ties the two attributes together when they are built.
            attributes.Add(AttributeFactory.CreateMeasurementEnabledAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, Measurement.MeasurementEnabledAttributeIdentifier, AllTracesEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, Measurement.MeasurementName, AttributeTag.ModAccMeasurementEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), true));
            // Maps driver values 0 and 1 to the labels "Slot" and "Subframe"; the default 0L
            // selects "Slot". Slot Type on the next line follows the same pattern, defaulting to
            // "Traffic".
            attributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, SynchronizationModeAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Synchronization Mode", AttributeTag.ModAccSynchronizationMode.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string> { { 0L, "Slot" }, { 1L, "Subframe" } }, 0L, true, false));
            attributes.Add(AttributeFactory.CreateEnumAttribute<long>(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, SlotTypeAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Slot Type", AttributeTag.ModAccSlotType.ToString(), MeasurementFolder, new DefaultStateChecker(), new Dictionary<long, string> { { 0L, "Traffic" }, { 1L, "Pilot" } }, 0L, true, false));
            // Offset is counted in slots, with a default of 0 and range bounds 0 to 6. Length, on
            // the next line, defaults to 1 with bounds 1 to 7. Each value is checked on its own;
            // no combined check of offset plus length appears here.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, MeasurementOffsetAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Meas Offset", AttributeTag.ModAccMeasurementOffset.ToString(), MeasurementFolder, new DefaultStateChecker(), 0L, new DefaultMetricUnitsChecker(Units.Slot), new DefaultIntegerRangeChecker(0L, 6L), true));
            attributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, MeasurementLengthAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Meas Length", AttributeTag.ModAccMeasurementLength.ToString(), MeasurementFolder, new DefaultStateChecker(), 1L, new DefaultMetricUnitsChecker(Units.Slot), new DefaultIntegerRangeChecker(1L, 7L), true));
            // In the boolean enum attributes, the argument after the state checker is the default.
            // Spectrum inversion and the three I/Q removals default to false.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, SpectrumInvertedAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Spectrum Inverted", AttributeTag.ModAccSpectrumInverted.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true));
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, IQOriginOffsetRemovalEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "I/Q Offset Removal Enabled", AttributeTag.ModAccIQOriginOffsetRemovalEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true));
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, IQGainImbalanceRemovalEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "I/Q Gain Imbalance Removal Enabled", AttributeTag.ModAccIQGainImbalanceRemovalEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true));
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, IQQuadratureErrorRemovalEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "I/Q Quadrature Error Removal Enabled", AttributeTag.ModAccIQQuadratureErrorRemovalEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true));
            // The RRC filter is the only boolean enum here that defaults to true.
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, RRCFilterEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "RRC Filter Enabled", AttributeTag.ModAccRRCFilterEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true));
            attributes.Add(AttributeFactory.CreateBooleanEnumAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, AveragingEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Averaging Enabled", AttributeTag.ModAccAveragingEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), false, true));
            // Averaging count defaults to 10 and is unitless. Its range checker spans 1 to
            // int.MaxValue, so zero and negative counts fall outside it.
            attributes.Add(AttributeFactory.CreateIntegerAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, AveragingCountAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "Averaging Count", AttributeTag.ModAccAveragingCount.ToString(), MeasurementFolder, new DefaultStateChecker(), 10L, new DefaultMetricUnitsChecker(Units.None), new DefaultIntegerRangeChecker(1L, int.MaxValue), true));
            // Built as a plain boolean attribute, unlike the boolean enum settings above, and
            // defaults to true.
            attributes.Add(AttributeFactory.CreateBooleanAttribute(AttributeAccess.ReadWrite, UpdateBehavior.WriteInvalidates, AllTracesEnabledAttributeId, new Dictionary<string, int> { { "TDSCDMASignal", 0 } }, true, false, "All Traces Enabled", AttributeTag.ModAccAllTracesEnabled.ToString(), MeasurementFolder, new DefaultStateChecker(), true, true));

            return attributes;
        }
    }
}
